/*
 * Backs three editable configuration lists: examination parameters, workstations and sets. Each
 * list is shown through a cached ViewInfo whose handlers keep a typed list in the Soneta context.
 * InitContext loads the list through JsonModel when the context has none, CreateView gives the
 * grid an array of the current items, and Action handles New and Delete on the focused row.
 * Deleting a parameter strips it from every workstation, and deleting a workstation strips it from
 * every set, so the dependent list is saved after its parent. The Zapisz methods rebuild new
 * objects from the context list and pass them to JsonModel, and DefaultMapping overwrites all
 * three lists with defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Business.App;
using BadaniaLekarskieKonfiguracja;
using BadaniaLekarskieKonfiguracja.Model;
using Soneta.Config;

namespace BadaniaLekarskieKonfiguracja.Config
{
    public class ConfigBadaniaLekarskie : ContextBase
    {
        public ConfigBadaniaLekarskie(Context cx) : base(cx)
        {
            // The licence check runs on every construction, before any list or view is touched.
            _licence.LicenceAddons.Check(cx, () => null, true);
        }

        /// <summary>
        /// Each ViewInfo is built once per instance, on its first request, and then reused, so its
        /// three event handlers are attached only once. The three fields are filled independently
        /// of each other.
        /// </summary>
        private ViewInfo cacheViewInfoParametryBadania = null;
        private ViewInfo cacheViewInfoStanowiska = null;
        private ViewInfo cacheViewInfoZestawy = null;

        /// <summary>
        /// IsVisibleDesktop and IsVisibleMulti both read BusApplication.Instance.Is365 on each
        /// access and are always opposite, so exactly one of them is true.
        /// </summary>
        public bool IsVisibleDesktop
        {
            get { return !BusApplication.Instance.Is365; }
        }

        public bool IsVisibleMulti
        {
            get { return BusApplication.Instance.Is365; }
        }

        /// <summary>
        /// These properties forward to the Create methods, so repeated reads return the same cached
        /// ViewInfo.
        /// </summary>
        public ViewInfo CustomListParametryBadania
        {
            get { return CreateViewInfoParametryBadania(); }
        }
        
        public ViewInfo CustomListStanowiska
        {
            get { return CreateViewInfoStanowiska(); }
        }

        public ViewInfo CustomListZestawy
        {
            get { return CreateViewInfoZestawy(); }
        }

        public ViewInfo CreateViewInfoParametryBadania()
        {
            // The handlers and the single NewRow entry are set only while the cache is empty;
            // later calls return the existing object unchanged.
            if (this.cacheViewInfoParametryBadania == null)
            {
                this.cacheViewInfoParametryBadania = new ViewInfo();
                this.cacheViewInfoParametryBadania.InitContext += new ContextEventHandler(this.ViewInfo_InitContextParametryBadania);
                this.cacheViewInfoParametryBadania.CreateView += new CreateViewEventHandler(this.ViewInfo_CreateViewParametryBadania);
                this.cacheViewInfoParametryBadania.Action += new EventHandler<ActionEventArgs>(this.ViewInfo_ActionParametryBadania);
                this.cacheViewInfoParametryBadania.NewRows = new NewRowAttribute[1]
                {
                    new NewRowAttribute("Parametr badania", typeof(ParametrBadania))
                };
            }
            return this.cacheViewInfoParametryBadania;
        }

        private void ViewInfo_InitContextParametryBadania(object sender, ContextEventArgs args)
        {
            // The context is seeded only when no parameter list is stored yet, so an edited list
            // already in the context is kept instead of being reloaded.
            if (GetListFromCxParametryBadania(args.Context) == null)
                args.Context.Set(this.NewlistParametryBadania());
        }

        private void ViewInfo_CreateViewParametryBadania(object sender, CreateViewEventArgs args)
        {
            // ToArray copies the current element references into a new array that becomes the
            // grid's data source.
            ArrayListParametrBadania list = GetListFromCxParametryBadania(args.Context) as ArrayListParametrBadania;
            args.DataSource = list.ToArray();
        }

        private void ViewInfo_ActionParametryBadania(object sender, ActionEventArgs args)
        {
            //pobranie listy obecnych parametrów badania
            ArrayListParametrBadania list = GetListFromCxParametryBadania(args.Context) as ArrayListParametrBadania;

            // Delete removes the focused parameter and stores and saves the list, then cascades to
            // the workstations, whose list is saved after the parameter list.
            if (args.Action == ActionEventArgs.Actions.Delete)
            {
                //delete
                list.Remove((ParametrBadania)args.FocusedData);
                // Set stores the edited list under its type key, and ZapiszXMLParametryBadania
                // then reads it through GetListFromCxParametryBadania on this object's Context
                // rather than on args.Context.
                args.Context.Set(list);
                ZapiszXMLParametryBadania();

                //usunięcie parametru w stanowiskach
                ArrayListStanowisko sList = GetListFromCxStanowiska(args.Context) as ArrayListStanowisko;
                // Matching goes by ID, not by reference: deleting parameter ID 3 removes each
                // ParametrStanowiska whose ParametrBadania.ID is 3 from every workstation.
                foreach(Stanowisko stanowisko in sList)
                {
                    // Matches are gathered first and removed in a second loop, so
                    // stanowisko.Parametry is not changed while it is being enumerated.
                    List<ParametrStanowiska> pList = new List<ParametrStanowiska>();
                    foreach (ParametrStanowiska ps in stanowisko.Parametry)
                    {
                        if (ps.ParametrBadania.ID == ((ParametrBadania)args.FocusedData).ID)
                            pList.Add(ps);
                    }
                    foreach (ParametrStanowiska ps in pList)
                    {
                        stanowisko.Parametry.Remove(ps);
                    }
                }

                // The changed workstation list goes back into the context before
                // ZapiszXMLStanowiska, which reads the list through GetListFromCxStanowiska on
                // this object's Context.
                args.Context.Set(sList);
                ZapiszXMLStanowiska();
            }

            else if (args.Action == ActionEventArgs.Actions.New)
            {
                //new
                int largestID = 0;
                // The new ID is the highest existing ID plus one. For example, IDs 1, 4 and 2 give
                // largestID 4 and a new ID of 5, and an empty list gives ID 1. Gaps left by
                // deletes are not reused.
                foreach (ParametrBadania parametr in list)
                {
                    if (parametr.ID >= largestID)
                        largestID = parametr.ID;
                }
                // The new parameter gets the placeholder name "?" and is only added to the context
                // list and focused. Unlike Delete, this branch saves nothing.
                ParametrBadania newPar = new ParametrBadania(args.Context.Session)
                {
                    ID = largestID + 1,
                    Nazwa = "?"
                };
                list.Add(newPar);
                args.Context.Set(list);
                args.FocusedData = newPar;
            }
        }

        /// <summary>
        /// Builds the initial list from JsonModel.JsonParametrBadania.PobierzGrupyConfig. If that
        /// returns null, the foreach throws inside the try and the result is an empty list; any
        /// exception while copying is swallowed, keeping the items already added.
        /// </summary>
        private object NewlistParametryBadania()
        {
            ArrayListParametrBadania list = new ArrayListParametrBadania();
            List<ParametrBadania> listFromXML = JsonModel.JsonParametrBadania.PobierzGrupyConfig(this.Session);
            try
            {
                foreach (ParametrBadania par in listFromXML)
                    list.Add(par);
            }
            catch (System.Exception) { }

            return list;
        }

        /// <summary>
        /// Static entry point that works on any Context: it reads the parameter list from cx and
        /// returns the string produced by the save.
        /// </summary>
        public static string ZapiszDoXmlStaticParametryBadania(Context cx)
        {
            ArrayListParametrBadania listpar = (ArrayListParametrBadania)GetListFromCxParametryBadania(cx);
            return ZapiszListeDoXMLParametryBadania(cx.Session, listpar);
        }

        /// <summary>
        /// Saves copies rather than the grid objects: each item becomes a new ParametrBadania on
        /// the given session, with only Nazwa, ID and Typ carried over. Every element of lista must
        /// be a ParametrBadania, or the foreach cast throws InvalidCastException.
        /// </summary>
        private static string ZapiszListeDoXMLParametryBadania(Session session, ArrayList lista)
        {
            List < ParametrBadania > par = new List<ParametrBadania>();
            foreach (ParametrBadania p in lista)
                par.Add(new ParametrBadania(session)
                {
                    Nazwa = p.Nazwa,
                    ID=p.ID,
                    Typ=p.Typ
                });

            return JsonModel.JsonParametrBadania.ZapiszGrupyConfig(par, session);
        }

        /// <summary>
        /// Saves from this object's Context; the string returned by the save is discarded.
        /// </summary>
        public void ZapiszXMLParametryBadania()
        {
            ZapiszListeDoXMLParametryBadania(this.Session, (ArrayListParametrBadania)GetListFromCxParametryBadania(base.Context));
        }

        /// <summary>
        /// Returns null when nothing is stored under the ArrayListParametrBadania key. A value
        /// whose exact type is a plain ArrayList is copied element by element into a new
        /// ArrayListParametrBadania, and any other value is returned as it is. The copy is not
        /// stored back, so callers Set it after editing.
        /// </summary>
        public static object GetListFromCxParametryBadania(Context cx)
        {
            if (cx.Contains(typeof(ArrayListParametrBadania)))
            {
                object list = cx[typeof(ArrayListParametrBadania)];
                if (list.GetType() == typeof(System.Collections.ArrayList))
                {
                    ArrayListParametrBadania newList = new ArrayListParametrBadania();
                    foreach (object o in (System.Collections.ArrayList)list)
                        newList.Add(o);

                    return newList;
                }
                else
                    return list;
            }
            else
                return null;
        }

        /// <summary>
        /// Same lazy, once-only setup as the parameter view, with a single Stanowisko NewRow entry.
        /// </summary>
        private ViewInfo CreateViewInfoStanowiska()
        {
            if (this.cacheViewInfoStanowiska == null)
            {
                this.cacheViewInfoStanowiska = new ViewInfo();
                this.cacheViewInfoStanowiska.InitContext += new ContextEventHandler(this.ViewInfo_InitContextStanowiska);
                this.cacheViewInfoStanowiska.CreateView += new CreateViewEventHandler(this.ViewInfo_CreateViewStanowiska);
                this.cacheViewInfoStanowiska.Action += new EventHandler<ActionEventArgs>(this.ViewInfo_ActionStanowiska);
                this.cacheViewInfoStanowiska.NewRows = new NewRowAttribute[1]
                {
                    new NewRowAttribute("Stanowisko", typeof(Stanowisko))
                };
            }
            return this.cacheViewInfoStanowiska;
        }

        private void ViewInfo_InitContextStanowiska(object sender, ContextEventArgs args)
        {
            // As with parameters, the workstation list is loaded only when the context holds none.
            if (GetListFromCxStanowiska(args.Context) == null)
                args.Context.Set(this.NewlistStanowiska());
        }

        private void ViewInfo_CreateViewStanowiska(object sender, CreateViewEventArgs args)
        {
            ArrayListStanowisko list = GetListFromCxStanowiska(args.Context) as ArrayListStanowisko;
            args.DataSource = list.ToArray();
        }

        private void ViewInfo_ActionStanowiska(object sender, ActionEventArgs args)
        {
            //pobranie listy obecnych stanowisk
            ArrayListStanowisko list = GetListFromCxStanowiska(args.Context) as ArrayListStanowisko;

            // Deleting a workstation saves the workstation list, then removes from every set each
            // StanowiskoZestawu whose Stanowisko.ID matches, and finally saves the sets. The same
            // collect-then-remove pattern leaves zestaw.Stanowiska unchanged while it is
            // enumerated.
            if (args.Action == ActionEventArgs.Actions.Delete)
            {
                //delete
                list.Remove((Stanowisko)args.FocusedData);
                args.Context.Set(list);
                ZapiszXMLStanowiska();

                //Usunięcie stanowiska w Zestawach
                ArrayListZestaw zList = GetListFromCxZestawy(args.Context) as ArrayListZestaw;
                foreach (Zestaw zestaw in zList)
                {
                    List<StanowiskoZestawu> list2 = new List<StanowiskoZestawu>();

                    foreach (StanowiskoZestawu s in zestaw.Stanowiska)
                    {
                        if (s.Stanowisko.ID == ((Stanowisko)args.FocusedData).ID)
                            list2.Add(s);
                    }
                    foreach (StanowiskoZestawu s in list2)
                    {
                        zestaw.Stanowiska.Remove(s);
                    }
                }

                args.Context.Set(zList);
                ZapiszXMLZestawy();
            }

            else if (args.Action == ActionEventArgs.Actions.New)
            {
                //new
                int largestID = 0;
                // Uses the same highest-ID-plus-one rule as parameters. The new workstation starts
                // with an empty ArrayListParametryStanowiska, so loops over its Parametry, such as
                // the parameter-delete cascade, find an empty collection instead of null.
                foreach (Stanowisko stanowisko in list)
                {
                    if (stanowisko.ID >= largestID)
                        largestID = stanowisko.ID;
                }
                Stanowisko newStan = new Stanowisko(args.Context.Session)
                {
                    ID = largestID + 1,
                    Nazwa = "?",
                    Parametry = new ArrayListParametryStanowiska()
                };
                list.Add(newStan);
                args.Context.Set(list);
                args.FocusedData = newStan;
            }
        }

        /// <summary>
        /// Loads workstations the same way NewlistParametryBadania loads parameters, with the same
        /// handling of a null result and of swallowed exceptions.
        /// </summary>
        private object NewlistStanowiska()
        {
            ArrayListStanowisko list = new ArrayListStanowisko();
            List<Stanowisko> listFromXML = JsonModel.JsonStanowisko.PobierzGrupyConfig(this.Session);
            try
            {
                foreach (Stanowisko stan in listFromXML)
                    list.Add(stan);
            }
            catch (System.Exception) { }

            return list;
        }

        public static string ZapiszDoXmlStaticStanowiska(Context cx)
        {
            ArrayListStanowisko listpar = (ArrayListStanowisko)GetListFromCxStanowiska(cx);
            return ZapiszListeDoXMLStanowiska(cx.Session, listpar);
        }

        /// <summary>
        /// Nazwa and ID are copied into new Stanowisko objects, while the existing Parametry
        /// collection is assigned to each copy instead of being rebuilt.
        /// </summary>
        public static string ZapiszListeDoXMLStanowiska(Session session, ArrayList lista)
        {
            List<Stanowisko> stan = new List<Stanowisko>();
            foreach (Stanowisko s in lista)
                stan.Add(new Stanowisko(session)
                {
                    Nazwa = s.Nazwa,
                    ID = s.ID,
                    Parametry = s.Parametry
                });

            return JsonModel.JsonStanowisko.ZapiszGrupyConfig(stan, session);
        }

        public void ZapiszXMLStanowiska()
        {
            ZapiszListeDoXMLStanowiska(this.Session, (ArrayListStanowisko)GetListFromCxStanowiska(base.Context));
        }

        /// <summary>
        /// Same lookup and plain-ArrayList conversion as GetListFromCxParametryBadania, keyed by
        /// ArrayListStanowisko.
        /// </summary>
        public static object GetListFromCxStanowiska(Context cx)
        {
            if (cx.Contains(typeof(ArrayListStanowisko)))
            {
                object list = cx[typeof(ArrayListStanowisko)];
                if (list.GetType() == typeof(System.Collections.ArrayList))
                {
                    ArrayListStanowisko newList = new ArrayListStanowisko();
                    foreach (object o in (System.Collections.ArrayList)list)
                        newList.Add(o);

                    return newList;
                }
                else
                    return list;
            }
            else
                return null;
        }

        /// <summary>
        /// Lazy, once-only setup for the sets view, following the same pattern as the other two
        /// views.
        /// </summary>
        private ViewInfo CreateViewInfoZestawy()
        {
            if (this.cacheViewInfoZestawy == null)
            {
                this.cacheViewInfoZestawy = new ViewInfo();
                this.cacheViewInfoZestawy.InitContext += new ContextEventHandler(this.ViewInfo_InitContextZestawy);
                this.cacheViewInfoZestawy.CreateView += new CreateViewEventHandler(this.ViewInfo_CreateViewZestawy);
                this.cacheViewInfoZestawy.Action += new EventHandler<ActionEventArgs>(this.ViewInfo_ActionZestawy);
                this.cacheViewInfoZestawy.NewRows = new NewRowAttribute[1]
                {
                    new NewRowAttribute("Zestaw", typeof(Zestaw))
                };
            }
            return this.cacheViewInfoZestawy;
        }

        private void ViewInfo_InitContextZestawy(object sender, ContextEventArgs args)
        {
            if (GetListFromCxZestawy(args.Context) == null)
                args.Context.Set(this.NewlistZestawy());
        }

        private void ViewInfo_CreateViewZestawy(object sender, CreateViewEventArgs args)
        {
            ArrayListZestaw list = GetListFromCxZestawy(args.Context) as ArrayListZestaw;
            args.DataSource = list.ToArray();
        }

        private void ViewInfo_ActionZestawy(object sender, ActionEventArgs args)
        {
            //pobranie listy obecnych zestawów
            ArrayListZestaw list = GetListFromCxZestawy(args.Context) as ArrayListZestaw;

            // Deleting a set has no cascade, because no list handled in this class refers to sets;
            // only the set list is saved.
            if (args.Action == ActionEventArgs.Actions.Delete)
            {
                //delete
                list.Remove((Zestaw)args.FocusedData);
                args.Context.Set(list);
                ZapiszXMLZestawy();
            }

            else if (args.Action == ActionEventArgs.Actions.New)
            {
                //new
                Zestaw newZestaw = new Zestaw(args.Context.Session)
                {
                    Nazwa = "?",
                    Stanowiska = new ArrayListStanowiskaZestawu()
                };
                // Unlike parameters and workstations, a new set gets no ID; it starts with the
                // name "?" and an empty ArrayListStanowiskaZestawu, and is not saved here.
                list.Add(newZestaw);
                args.Context.Set(list);
                args.FocusedData = newZestaw;
            }
        }

        /// <summary>
        /// Loads sets the same way as the other two lists, including the empty result on a null
        /// source.
        /// </summary>
        private object NewlistZestawy()
        {
            ArrayListZestaw list = new ArrayListZestaw();
            List<Zestaw> listFromXML = JsonModel.JsonZestaw.PobierzGrupyConfig(this.Session);
            try
            {
                foreach (Zestaw zestaw in listFromXML)
                    list.Add(zestaw);
            }
            catch (System.Exception) { }

            return list;
        }

        public static string ZapiszDoXmlStaticZestawy(Context cx)
        {
            ArrayListZestaw listpar = (ArrayListZestaw)GetListFromCxZestawy(cx);
            return ZapiszListeDoXMLZestawy(cx.Session, listpar);
        }

        /// <summary>
        /// Sets are saved with Nazwa and Stanowiska only, so no ID is written for them.
        /// </summary>
        private static string ZapiszListeDoXMLZestawy(Session session, ArrayList lista)
        {
            List<Zestaw> z = new List<Zestaw>();
            foreach (Zestaw zestaw in lista)
                z.Add(new Zestaw(session)
                {
                    Nazwa = zestaw.Nazwa,
                    Stanowiska = zestaw.Stanowiska
                });

            return JsonModel.JsonZestaw.ZapiszGrupyConfig(z, session);
        }

        public void ZapiszXMLZestawy()
        {
            ZapiszListeDoXMLZestawy(this.Session, (ArrayListZestaw)GetListFromCxZestawy(base.Context));
        }

        public static object GetListFromCxZestawy(Context cx)
        {
            if (cx.Contains(typeof(ArrayListZestaw)))
            {
                object list = cx[typeof(ArrayListZestaw)];
                if (list.GetType() == typeof(System.Collections.ArrayList))
                {
                    ArrayListZestaw newList = new ArrayListZestaw();
                    foreach (object o in (System.Collections.ArrayList)list)
                        newList.Add(o);

                    return newList;
                }
                else
                    return list;
            }
            else
                return null;
        }

        #region Mapping
        /// <summary>
        /// Replaces all three context lists with defaults and saves each in turn: parameters, then
        /// workstations, then sets, so each dependent list is written after the list it refers to.
        /// Whatever the context held before is overwritten without merging, and exceptions while
        /// copying the defaults are swallowed.
        /// </summary>
        public void DefaultMapping()
        {
            ArrayListParametrBadania listpar = new ArrayListParametrBadania();
            List<ParametrBadania> defpar = MapowanieDomyślneGARRORIA.GetParametryBadania(this.Session);
            try
            {
                foreach (ParametrBadania t in defpar)
                    listpar.Add(t);
            }
            catch { }
            base.Context.Set(listpar);
            ZapiszXMLParametryBadania();

            ArrayListStanowisko list = new ArrayListStanowisko();
            List<Stanowisko> defstan = MapowanieDomyślneGARRORIA.GetStanowiska(this.Session);
            try
            {
                foreach (Stanowisko s in defstan)
                    list.Add(s);
            }
            catch { }
            base.Context.Set(list);
            ZapiszXMLStanowiska();

            ArrayListZestaw list2 = new ArrayListZestaw();
            List<Zestaw> defzes = MapowanieDomyślneGARRORIA.GetZestawy(this.Session);
            try
            {
                foreach (Zestaw z in defzes)
                    list2.Add(z);
            }
            catch { }
            base.Context.Set(list2);
            ZapiszXMLZestawy();
        }

        /// <summary>
        /// ImportMapping and UploadMapping return a QueryContextInformation for their params type,
        /// whose callback passes the filled args together with this config to the worker;
        /// ExportMapping passes only the args.
        /// </summary>
        public object ImportMapping()
            => QueryContextInformation.Create<Workers.ImportMappingParams>(args => Workers.ImportMappingWorker.ImportMapping(args, this));
        public object UploadMapping()
            => QueryContextInformation.Create<Workers.UploadMappingParams>(args => Workers.UploadMappingWorker.UploadMapping(args, this));
        public object ExportMapping()
            => QueryContextInformation.Create<Workers.ExportMappingParams>(args => Workers.ExportMappingWorker.ExportMapping(args));
        /// <summary>
        /// DownloadMapping builds its worker on this Context and returns the worker's result
        /// directly, with no params object.
        /// </summary>
        public object DownloadMapping()
            => new Workers.DownloadMappingWorker(this.Context).DownloadMapping();

        #endregion
        #region Enums
        /// <summary>
        /// Numbers the three list kinds this class manages from 0 to 2, in the order DefaultMapping
        /// saves them.
        /// </summary>
        public enum ErpRodzajUstawien
        {
            ParametryBadania = 0,
            Stanowiska = 1,
            Zestawy = 2

        } 

        #endregion
    }
}
