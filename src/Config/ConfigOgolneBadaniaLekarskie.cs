/*
 * Keeps general examination settings as attributes of a single leaf in the company configuration
 * tree, under a fixed node and subnode named by the constants below. Each property reads through
 * GetValue, which falls back to a default at any missing level. Writes go through SetValue, which
 * creates missing nodes inside its own transaction, and the setter then raises OnChanged. The
 * static overloads take a Session, so settings can be read without a context.
 */
using Soneta.Business;
using Soneta.Config;

namespace BadaniaLekarskieKonfiguracja.Config
{
    public class ConfigOgolneBadaniaLekarskie : ContextBase
    {
        public const string prefix = "Pridarex";
        public const string subNode = "BadaniaLekarskieKonfiguracja";

        public ConfigOgolneBadaniaLekarskie(Context cx): base(cx)
        {
            _licence.LicenceAddons.Check(cx, () => null, true);
        }

        public string Miejscowosc
        {
            get => this.GetValue(ConfPropName.Miejscowosc, "");
            set
            {
                this.SetValue(ConfPropName.Miejscowosc, value, AttributeType._string);
                OnChanged();
            }
        }
        public bool CzyWorker
        {
            get => this.GetValue(ConfPropName.CzyWorker, false);
            set
            {
                this.SetValue(ConfPropName.CzyWorker, value, AttributeType._boolean);
                OnChanged();
            }
        }
        /// <summary>
        /// Ścieżka do wzorca repx.
        /// </summary>
        public string RepxPath
        {
            // When nothing is stored, the getter returns this relative path as the default; a read
            // never writes it back.
            get => this.GetValue(ConfPropName.RepxPath, "XtraReports/Wzorce użytkownika/badania lekarskie.repx.cs");
            set
            {
                this.SetValue(ConfPropName.RepxPath, value, AttributeType._string);
                OnChanged();
            }
        }

        // Warstwa dostępu do konfiguracji firmy

        void SetValue<T>(string name, T value, AttributeType type) => SetValue(this.Session, name, value, type);

        T GetValue<T>(string name, T def) => GetValue(this.Session, name, def);

        public static void SetValue<T>(Session session, string name, T value, AttributeType type)
        {
            // Each write opens its own transaction from session.Logout(true) and commits it with
            // CommitUI before returning.
            using (ITransaction transaction = session.Logout(true))
            {
                CfgManager cfg = new CfgManager(session);
                // Missing levels are created on demand, the prefix node as CfgNodeType.Node and
                // the subnode as CfgNodeType.Leaf. An existing attribute only has its Value
                // replaced, so type matters only on the first write.
                var node = cfg.Root.FindSubNode(prefix, false) ?? cfg.Root.AddNode(prefix, CfgNodeType.Node);
                var subnode = node.FindSubNode(subNode, false) ?? node.AddNode(subNode, CfgNodeType.Leaf);

                var attribute = subnode.FindAttribute(name, false);
                if (attribute == null)
                    subnode.AddAttribute(name, type, value);
                else
                    attribute.Value = value;
                transaction.CommitUI();
            }
        }
        public static T GetValue<T>(Session session, string name, T def)
        {
            CfgManager cfg = new CfgManager(session);
            var node = cfg.Root.FindSubNode(prefix, false);
            // A missing node, subnode or attribute, or a null Value, returns def. Otherwise the
            // stored object is cast with (T), which throws InvalidCastException if it was stored
            // as another type, for example a string read as bool.
            if (node == null) return def;
            var subnode = node.FindSubNode(subNode, false);
            if (subnode == null) return def;
            var attribute = subnode.FindAttribute(name, false);
            if (attribute == null) return def;
            if (attribute.Value == null) return def;
            return (T)attribute.Value;
        }
    }
}
