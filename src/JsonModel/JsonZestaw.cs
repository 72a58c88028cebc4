/*
 * Stores sets as JSON in which each set has a name and the IDs of its workstations, and rebuilds
 * them into Model.Zestaw objects. Loading reads the Zestawy setting kind and resolves the IDs
 * against JsonStanowisko.PobierzGrupyConfig. That call itself reads the parameters, so one load
 * touches three stored settings. Saving maps each StanowiskoZestawu back to the ID of its
 * Stanowisko, serializes the list and saves it, reporting "Zapisano" or "Błąd zapisu".
 */
using BadaniaLekarskieKonfiguracja.Config;
using BadaniaLekarskieKonfiguracja.Model;
using Newtonsoft.Json;
using Soneta.Business;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BadaniaLekarskieKonfiguracja.JsonModel
{
    /// <summary>
    /// Obiekt przechowuje listę stanowisk w zestawie 
    /// user w ustawieniach definiuje sobie obiekty typu Zestaw oraz stanowiska do nich
    /// </summary>
    public class JsonZestaw
    {
        /// <summary>
        /// A set has no ID field, unlike parameters and workstations; only the name and the
        /// workstation IDs are stored.
        /// </summary>
        [DataMember(Name = "Nazwa")]
        public string Nazwa { get; set; }
        [DataMember(Name = "Stanowiska")]
        public System.Collections.Generic.ICollection<int> Stanowiska { get; set; }
        
        public static List<JsonZestaw> PobierzGrupy(Session session)
        {
            var retString = Tools.PobierzJSON(session, Config.ConfigBadaniaLekarskie.ErpRodzajUstawien.Zestawy);
            return Tools.DeserializerJSON<JsonZestaw>(retString);
        }

        public static List<Model.Zestaw> PobierzGrupyConfig(Session session)
        {
            //Konwersja na list obiektów jsonowych które można modyfikować w modelu
            var listaZestawow = PobierzGrupy(session); 
            
            //Wyrzut listy z konwertacją
            return CastToMapowanieZestaw(listaZestawow,session);
        }

        public static string ZapiszGrupyConfig(List<Model.Zestaw> list, Session session)
        {
            var listJsonZestawow = CastToMapowanieZestaw(list);

            var retString = Tools.SerializeJSON(listJsonZestawow);
            if (Tools.ZapiszJSON(session, retString, Config.ConfigBadaniaLekarskie.ErpRodzajUstawien.Zestawy))
                return "Zapisano";
            else
                return "Błąd zapisu";
        }

        #region Castowanie

        /// <summary>
        /// Faktyczna metoda konwersji na model
        /// </summary>
        /// <param name="listaJson"></param>
        /// <returns></returns>
        public static List<Model.Zestaw> CastToMapowanieZestaw(List<JsonZestaw> listaJson, Session session)
        {
            List<Model.Zestaw> tempList = new List<Model.Zestaw>();


            // Loaded once per call and reused for every set, so each StanowiskoZestawu points at a
            // workstation object from this single load.
            var listaDostepnychStanowisk = JsonStanowisko.PobierzGrupyConfig(session);

            foreach (JsonZestaw jzestaw in listaJson)
            {
                ArrayListStanowiskaZestawu stanowiskaZestawy = new ArrayListStanowiskaZestawu();
                // Unknown workstation IDs are skipped silently, and an ID that matches several
                // workstations adds each of them. Assigning Stanowisko also copies that
                // workstation's Parametry into the new StanowiskoZestawu through its setter. A
                // null Stanowiska makes this foreach throw.
                foreach(var jzestawStanowiskoID in jzestaw.Stanowiska)
                {
                    foreach(var stanowiskoKonfiguracjaDostepne in listaDostepnychStanowisk)
                    {
                        if (stanowiskoKonfiguracjaDostepne.ID == jzestawStanowiskoID)
                            stanowiskaZestawy.Add(new Model.StanowiskoZestawu(session) { Stanowisko = stanowiskoKonfiguracjaDostepne });
                    }
                }

                tempList.Add(new Model.Zestaw(session)
                {
                    Nazwa = jzestaw.Nazwa,
                    Stanowiska = stanowiskaZestawy
                });

            }

            return tempList;
        }



        /// <summary>
        /// Konwersja na model Jsonowy Zestaw
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static List<JsonZestaw> CastToMapowanieZestaw(List<Model.Zestaw> list)
        {
            List<JsonZestaw> tempList = new List<JsonZestaw>();

            foreach (Model.Zestaw zestaw in list)
            {
                List<int> stanowiskaZestawy = new List<int>();
                // A set without a workstation list is saved with an empty list of IDs; otherwise
                // the IDs keep the row order.
                if(zestaw.Stanowiska != null)
                {
                    foreach (Model.StanowiskoZestawu stanowZestaw in zestaw.Stanowiska)
                    {
                        // Only the workstation's ID is stored, so its name and parameters are not
                        // part of this setting and come back from the workstation setting on load.
                        stanowiskaZestawy.Add(stanowZestaw.Stanowisko.ID);
                    }
                }
                tempList.Add(new JsonZestaw()
                {
                    Nazwa = zestaw.Nazwa,
                    Stanowiska = stanowiskaZestawy
                });

            }

            return tempList;
        }
        #endregion
    }
}
