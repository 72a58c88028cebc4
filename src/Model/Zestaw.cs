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
    /// Obiekt przechowuje listę stanowisk w zestawie 
    /// user w ustawieniach definiuje sobie obiekty typu Zestaw oraz stanowiska do nich
    /// </summary>
    public class Zestaw : ISessionable, ICommittable
    {
        private string nazwa;
        private ArrayListStanowiskaZestawu stanowiska;

        readonly Session session;

        #region ViewInfoStanowiskaZestawu - Określa wyglad listy stanowisk w zestawie
        /// <summary>
        /// Built once per instance and reused, so the handlers are attached only once; deleting a
        /// row resets it to null so the next access builds a fresh view.
        /// </summary>
        ViewInfo cacheViewInfoStanowiskaZestawu = null;
        public ViewInfo CustomListStanowiskaZestawu { get { return CreateViewInfoStanowiskaZestawu(); } }
        /// <summary>
        /// Określa wyglad listy Stanowisk w zestawie
        /// </summary>
        /// <returns></returns>
        private ViewInfo CreateViewInfoStanowiskaZestawu()
        {
            if (cacheViewInfoStanowiskaZestawu == null)
            {
                cacheViewInfoStanowiskaZestawu = new ViewInfo();
                cacheViewInfoStanowiskaZestawu.InitContext += ViewInfo_InitContextStanowiskaZestawu;
                cacheViewInfoStanowiskaZestawu.CreateView += ViewInfo_CreateViewStanowiskaZestawu;
                cacheViewInfoStanowiskaZestawu.Action += ViewInfo_ActionStanowiskaZestawu;
                cacheViewInfoStanowiskaZestawu.NewRows = new NewRowAttribute[]
                {
                    new NewRowAttribute("Stanowisko",typeof(StanowiskoZestawu))
                };
            }
            return cacheViewInfoStanowiskaZestawu;
        }

        /// <summary>
        /// Inicjalizuje Context listy StanowiskaZestawu i przypisuje je do kontekstu, po to żeby inne zdarzenia(ViewInfo_CreateViewStanowiskaZestawu i ViewInfo_ActionStanowiskaZestawu) odnosiły się do tej samej listy 
        /// </summary>
        private void ViewInfo_InitContextStanowiskaZestawu(Object sender, ContextEventArgs args)
        {
            //zwraca aktualnie ustawioną listę
            var wyszukanaLista = GetListFromCxStanowiskaZestawu(args.Context);
            // Only seeds the context when no list is there yet, so a list already edited in this
            // context is not overwritten by a copy of Stanowiska.
            if (wyszukanaLista == null)
            {
                args.Context.Set(NewlistStanowiskaZestawu());
            }
        }

        /// <summary>
        /// Pobiera z kontekstu wczesniej ustawiona liste stanowisk
        /// </summary>
        /// <param name="cx"></param>
        /// <returns></returns>
        public static object GetListFromCxStanowiskaZestawu(Context cx)
        {
            // Returns null when the context holds no list; the handlers in this class use the
            // result after "as" without a null check.
            if (cx.Contains(typeof(ArrayListStanowiskaZestawu)))
            {
                object aktualnaListaWKontekscie = cx[typeof(ArrayListStanowiskaZestawu)];

                // Jeżeli lista w Contekście jest typu System.Collections.ArrayList to lista była już wcześniej modyfikowana w sposób zapisu dla nieparametrycznego
                //Należy ją przerzucić jako ArrayListStanowiskaZestawu
                if (aktualnaListaWKontekscie.GetType() == typeof(System.Collections.ArrayList))
                {
                    ArrayListStanowiskaZestawu listaZKontekstu = new ArrayListStanowiskaZestawu();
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
        /// przypisuje liste stanowisk do zmiennej kontrolnej
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ViewInfo_CreateViewStanowiskaZestawu(Object sender, CreateViewEventArgs args)
        {

            ArrayListStanowiskaZestawu listaStanowiskZestawu = GetListFromCxStanowiskaZestawu(args.Context) as ArrayListStanowiskaZestawu;
            // The grid gets an array snapshot of the list taken from the context.
            args.DataSource = listaStanowiskZestawu.ToArray();
        }

        /// <summary>
        /// Obsluguje akcje takie jak dodanie i usunięcie wiersza w liscie stanowisk zestawu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ViewInfo_ActionStanowiskaZestawu(Object sender, ActionEventArgs args)
        {
            ArrayListStanowiskaZestawu listaStanowiskZestawu = GetListFromCxStanowiskaZestawu(args.Context) as ArrayListStanowiskaZestawu;


            if (args.Action == ActionEventArgs.Actions.Delete)
            {
                // Dropping the cached ViewInfo makes the next access build a new one.
                cacheViewInfoStanowiskaZestawu = null;

                // After a delete, the list is put back into the context, copied to Stanowiska and
                // saved at once. An added row is kept only in memory until commit.
                listaStanowiskZestawu.Remove(args.FocusedData);
                args.Context.Set(listaStanowiskZestawu);
                Stanowiska = listaStanowiskZestawu;
                ConfigBadaniaLekarskie.ZapiszDoXmlStaticZestawy(args.Context);
            }
            else if (args.Action == ActionEventArgs.Actions.Add)
            {
                // Throws when every workstation is already in this group, so no row is added.
                StanowiskoZestawu newStanowiskoZestawu = new StanowiskoZestawu(args.Context.Session,args.Context);
                listaStanowiskZestawu.Add(newStanowiskoZestawu);
                args.Context.Set(listaStanowiskZestawu);
                Stanowiska = listaStanowiskZestawu;
                args.FocusedData = newStanowiskoZestawu;
            }
        }

        /// <summary>
        /// Zwraca kopię listy stanowisk w poprawnym formacie
        /// </summary>
        /// <returns></returns>
        private object NewlistStanowiskaZestawu()
        {
            ArrayListStanowiskaZestawu list = new ArrayListStanowiskaZestawu();
            try
            {
                // A null Stanowiska, or an item of another type, is caught and ignored, giving an
                // empty or partial copy.
                foreach (StanowiskoZestawu obj in Stanowiska)
                    list.Add(obj);
            }
            catch (Exception) { }

            return list;
        }
        #endregion ViewInfoStanowiskaZestawu

        #region Getters&Setters
        public string Nazwa
        {
            get { return nazwa; }
            set { nazwa = value; RefreshSession(); }
        }

        public ArrayListStanowiskaZestawu Stanowiska
        {
            get { return stanowiska; }
            set { stanowiska = value; RefreshSession(); }
        }

        public int StanowiskaCount
        {
            get
            {
                return stanowiska != null ? stanowiska.Count : 0;
            }
        }

        public override string ToString()
        {
            return Nazwa;
        }

        public Session Session => session;
        #endregion Getters&Setters

        #region Constructors
        public Zestaw() { }

        public Zestaw(Session Session)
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
        /// tworzy config tj. modyfikację Zestawów
        /// </summary>
        /// <param name="cx"></param>
        /// <returns></returns>
        public object OnCommitting(Context cx)
        {
            // Only the exact text "Zapisano" means success and maps to null; any other text is
            // returned as the error.
            string stringZwracany = ConfigBadaniaLekarskie.ZapiszDoXmlStaticZestawy(cx);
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
