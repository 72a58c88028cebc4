/*
 * Represents one workstation placed in a set and exposes that workstation's name and parameters.
 * The Stanowisko setter keeps Parametry in step with the assigned workstation and signals a
 * session change. The constructor that takes a Context picks the first workstation not yet used by
 * the Zestaw held in that context.
 */
using BadaniaLekarskieKonfiguracja.JsonModel;
using Soneta.Business;
using Soneta.Business.UI;
using System;
using System.Collections.Generic;

namespace BadaniaLekarskieKonfiguracja.Model
{
    /// <summary>
    /// Obiekt przechowuje informację o istnieniu stanowiska w zestawie
    /// user w ustawieniach definiuje sobie obiekty typu StanowiskoZestawu
    /// </summary>
    public class StanowiskoZestawu : ISessionable
    {
        private Stanowisko stanowisko;
        readonly Session session;

        #region Getters&Setters
        public string Nazwa
        {
            get { return this.Stanowisko.Nazwa; }
        }

        public ArrayListParametryStanowiska Parametry { get; set; }

        public int ParametryCount
        {
            get
            {
                return Parametry != null ? Parametry.Count : 0;
            }
        }

        public Stanowisko Stanowisko 
        { 
            get 
            { 
                return stanowisko; 
            } 
            set 
            {
                try
                {
                    // Parametry is read before anything is assigned, so assigning null throws
                    // here, the catch swallows it, and both fields and the session stay untouched.
                    Parametry = value.Parametry; //Zabezpieczenie się przed pustą wartością stanowiska
                    stanowisko = value;
                    RefreshSession();
                }
                catch { }
            } 
        }

        public List<Stanowisko> StanowiskoList { get; set; }
        public object GetListStanowisko()
        {
            return StanowiskoList;
        }

        public override string ToString()
        {
            return Nazwa;
        }

        public Session Session => session;
        #endregion Getters&Setters

        #region Constructors
        public StanowiskoZestawu() { }

        public StanowiskoZestawu(Session Session)
        {
            this.session = Session;
        }

        /// <summary>
        /// Needs a Zestaw in the context. For stored workstations with IDs 1, 2 and 3 and a set
        /// already holding 2, StanowiskoList becomes [1, 3] and Stanowisko becomes workstation 1;
        /// when every workstation is already used, it throws.
        /// </summary>
        public StanowiskoZestawu(Session Session,Context cx)
        {
            this.session = Session;

            var zestaw = (Zestaw)cx[typeof(Zestaw)];

            StanowiskoList = JsonStanowisko.PobierzGrupyConfig(Session);
            foreach (StanowiskoZestawu stanowiskoZestawu in zestaw.Stanowiska ?? new ArrayListStanowiskaZestawu())
            {
                for(int i = 0; i < StanowiskoList.Count;i++)
                    if (StanowiskoList[i].ID == stanowiskoZestawu.Stanowisko.ID) 
                    {
                        // The break removes only the first match, so each existing entry removes
                        // at most one candidate.
                        StanowiskoList.RemoveAt(i);
                        break;
                    }
            }
     
            if(StanowiskoList.Count > 0)
                Stanowisko = StanowiskoList[0];
            else
                throw new Exception("Brakuje wolnych stanowisk");
        }

        #endregion Constructors

        #region inne
        void RefreshSession()
        {
            if (session != null)
                session.InvokeChanged();
        }
        #endregion inne
    }
}
