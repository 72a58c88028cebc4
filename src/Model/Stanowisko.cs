using BadaniaLekarskieKonfiguracja.Config;
using BadaniaLekarskieKonfiguracja.JsonModel;
using Soneta.Business;
using Soneta.Business.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BadaniaLekarskieKonfiguracja.Model
{
    /// <summary>
    /// Obiekt przechowuje listę parametrów na danym stanowisku 
    /// user w ustawieniach definiuje sobie obiekty typu Stanowisko oraz parametry do nich
    /// </summary>
    public class Stanowisko : ISessionable, ICommittable
    {
        /// <summary>
        /// Backing fields raise the session's change notification through the property setters, so
        /// assign through the properties when the change must be seen.
        /// </summary>
        private int id;
        private string nazwa;
        private ArrayListParametryStanowiska parametry;

        readonly Session session;

        #region ViewInfoParametryStanowiska - Określa wyglad listy parametrów w stanowisku
        /// <summary>
        /// Built once per instance and reused, so the handlers are attached only once; deleting a
        /// row resets it to null so the next access builds a fresh view.
        /// </summary>
        ViewInfo cacheViewInfoParametryStanowiska = null;
        public ViewInfo CustomListParametryStanowiska { get { return CreateViewInfoParametryStanowiska(); } }
        
        /// <summary>
        /// Określa wyglad listy parametrow w stanowisku
        /// </summary>
        /// <returns></returns>
        private ViewInfo CreateViewInfoParametryStanowiska()
        {
            if (cacheViewInfoParametryStanowiska == null)
            {
                cacheViewInfoParametryStanowiska = new ViewInfo();
                cacheViewInfoParametryStanowiska.InitContext += ViewInfo_InitContextParametryStanowiska;
                cacheViewInfoParametryStanowiska.CreateView += ViewInfo_CreateViewParametryStanowiska;
                cacheViewInfoParametryStanowiska.Action += ViewInfo_ActionParametryStanowiska;
                cacheViewInfoParametryStanowiska.NewRows = new NewRowAttribute[]
                {
                    new NewRowAttribute("Parametr badania",typeof(ParametrStanowiska))
                };
            }
            return cacheViewInfoParametryStanowiska;
        }

        /// <summary>
        /// Inicjalizuje Context listy ArrayListParametryStanowiska i przypisuje je do kontekstu, po to żeby inne zdarzenia(ViewInfo_CreateViewParametryStanowiska i ViewInfo_ActionParametryStanowiska) odnosiły się do tej samej listy 
        /// </summary>
        private void ViewInfo_InitContextParametryStanowiska(Object sender, ContextEventArgs args)
        {
            //zwraca aktualnie ustawioną listę
            var wyszukanaLista = GetListFromCxParametryStanowiska(args.Context);
            // Only seeds the context when no list is there yet, so a list already edited in this
            // context is not overwritten by a copy of Parametry.
            if (wyszukanaLista == null)
            {
                args.Context.Set(NewlistParametryStanowiska());
            }
        }

        /// <summary>
        /// Pobiera z kontekstu wczesniej ustawiona liste parametrow
        /// </summary>
        /// <param name="cx"></param>
        /// <returns></returns>
        public static object GetListFromCxParametryStanowiska(Context cx)
        {
            // Returns null when the context holds no list; callers in this class cast the result
            // with "as" and use it without a null check, so InitContext must have run first.
            if (cx.Contains(typeof(ArrayListParametryStanowiska)))
            {
                object aktualnaListaWKontekscie = cx[typeof(ArrayListParametryStanowiska)];

                // Jeżeli lista w Contekście jest typu System.Collections.ArrayList to lista była już wcześniej modyfikowana w sposób zapisu dla nieparametrycznego
                //Należy ją przerzucić jako ArrayListParametryStanowiska
                if (aktualnaListaWKontekscie.GetType() == typeof(System.Collections.ArrayList))
                {
                    ArrayListParametryStanowiska listaZKontekstu = new ArrayListParametryStanowiska();
                    foreach (object itemZListy in (System.Collections.ArrayList)aktualnaListaWKontekscie)
                    {
                        listaZKontekstu.Add(itemZListy);
                    }
                    return listaZKontekstu;
                }
                else //Jest to poprawny typ zwracania
                {
                    return aktualnaListaWKontekscie;
                }
            }

            return null;
        }

        /// <summary>
        /// przypisuje liste parametrow do zmiennej kontrolnej
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ViewInfo_CreateViewParametryStanowiska(Object sender, CreateViewEventArgs args)
        {
            // The result of "as" is null if the context holds neither list type, and ToArray would
            // then throw.
            ArrayListParametryStanowiska listaParametrow = GetListFromCxParametryStanowiska(args.Context) as ArrayListParametryStanowiska;
            // The grid gets an array snapshot, so later changes to the list are shown only after
            // the view is built again.
            args.DataSource = listaParametrow.ToArray();
        }

        /// <summary>
        /// Obsluguje akcje takie jak dodanie i usunięcie wiersza w liscie parametrow stanowiska
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ViewInfo_ActionParametryStanowiska(Object sender, ActionEventArgs args)
        {
            ArrayListParametryStanowiska listaParametrow = GetListFromCxParametryStanowiska(args.Context) as ArrayListParametryStanowiska;


            if (args.Action == ActionEventArgs.Actions.Delete)
            {
                // Dropping the cached ViewInfo makes the next access to
                // CustomListParametryStanowiska build a new one.
                cacheViewInfoParametryStanowiska = null;

                // After a delete, the list is put back into the context, copied to Parametry and
                // written to storage at once. An added row is not saved here; it is kept only in
                // the list and in Parametry.
                listaParametrow.Remove(args.FocusedData);
                args.Context.Set(listaParametrow);
                Parametry = listaParametrow;
                Config.ConfigBadaniaLekarskie.ZapiszDoXmlStaticStanowiska(args.Context);
            }
            else if (args.Action == ActionEventArgs.Actions.Add)
            {
                // The new row is created from the context's session and context; what it starts
                // with is decided by ParametrStanowiska.
                ParametrStanowiska newParametr = new ParametrStanowiska(args.Context.Session,args.Context);
                listaParametrow.Add(newParametr);
                args.Context.Set(listaParametrow);
                Parametry = listaParametrow;
                args.FocusedData = newParametr;
            }
        }

        /// <summary>
        /// Zwraca kopię listy parametrów w poprawnym formacie
        /// </summary>
        /// <returns></returns>
        private object NewlistParametryStanowiska()
        {
            ArrayListParametryStanowiska list = new ArrayListParametryStanowiska();
            try
            {
                // A null Parametry, or an item that is not a ParametrStanowiska, is caught and
                // ignored, so the result is an empty list or a partial copy instead of an
                // exception.
                foreach (ParametrStanowiska obj in Parametry)
                    list.Add(obj);
            }
            catch (Exception) { }

            return list;
        }
        #endregion ViewInfoParametryStanowiska

        #region Getters&Setters
        public int ID
        {
            get { return id; }
            set { id = value; RefreshSession(); }
        }

        public string Nazwa
        {
            get { return nazwa; }
            set { nazwa = value; RefreshSession(); }
        }

        public ArrayListParametryStanowiska Parametry
        {
            get { return parametry; }
            set { parametry = value; RefreshSession(); }
        }

        public int ParametryCount
        {
            get
            {
                return parametry != null ? parametry.Count : 0;
            }
        }

        public override string ToString()
        {
            return Nazwa;
        }

        public Session Session => session;
        #endregion Getters&Setters

        #region Constructors
        public Stanowisko() { }

        public Stanowisko(Session Session)
        {
            this.session = Session;
        }

        #endregion Constructors

        #region OnCommitFunctions
        /// <summary>
        /// Po zatwierdzeniu nie wykonuje dodatkowych działań
        /// </summary>
        /// <param name="cx"></param>
        /// <returns></returns>
        public object OnCommitted(Context cx)
        {
            return null;
        }


        /// <summary>
        /// tworzy config tj. modyfikację Stanowiska
        /// </summary>
        /// <param name="cx"></param>
        /// <returns></returns>
        public object OnCommitting(Context cx)
        {

            // Names must be unique: any other workstation in the context list, by a different ID,
            // with the same Nazwa aborts the commit before anything is saved. The comparison is
            // exact and case-sensitive.
            var objDoSprawdzenia = (ArrayListStanowisko)ConfigBadaniaLekarskie.GetListFromCxStanowiska(cx);
            foreach (Stanowisko item in objDoSprawdzenia)
            {
                if (item.ID != ID)
                {
                    if (item.Nazwa == this.Nazwa) { throw new Exception("Istnieje już stanowisko z taką nazwą."); }
                }
            }

            // Saving comes before the groups are updated, so the group entries below are changed
            // only in memory and are not saved by this call.
            string stringZwracany = Config.ConfigBadaniaLekarskie.ZapiszDoXmlStaticStanowiska(cx);

            //Szukanie i zmiana w zestawach powiązań z dostosowaym stanowiskiem
            var zestawy = ConfigBadaniaLekarskie.GetListFromCxZestawy(cx) as ArrayListZestaw;
            foreach (Zestaw zestaw in zestawy)
            {
                foreach (StanowiskoZestawu stanowiskoZestawu in zestaw.Stanowiska)
                {
                    // Every group entry pointing at this ID is switched to this instance, which
                    // also replaces its Parametry with this workstation's list through the setter.
                    if (stanowiskoZestawu.Stanowisko.ID == this.ID)
                    {
                        stanowiskoZestawu.Stanowisko = this;
                    }
                }
            }
            
            // Only the exact text "Zapisano" counts as success and maps to null; any other text is
            // returned to the caller as the error message.
            if (stringZwracany == "Zapisano")
                return null;
            return stringZwracany;
        }
        #endregion OnCommitFunctions

        #region inne
        void RefreshSession()
        {
            if (session != null)
                session.InvokeChanged();
        }
        #endregion inne
    }
}
