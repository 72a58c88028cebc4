/*
 * Stores workstations as JSON in which each workstation keeps only the IDs of its examination
 * parameters, and rebuilds them into Model.Stanowisko objects on load. PobierzGrupyConfig reads
 * the Stanowiska setting kind and passes the entries to the public CastToMapowanieStanowisko
 * overload. That overload loads the current parameter list through
 * JsonParametrBadania.PobierzGrupyConfig and replaces each ID with a ParametrStanowiska that wraps
 * the matching parameter. ZapiszGrupyConfig goes the other way through the private overload,
 * reducing each parameter back to its ID before serializing and saving.
 */
using BadaniaLekarskieKonfiguracja.Config;
using BadaniaLekarskieKonfiguracja.Model;
using Newtonsoft.Json;
using Soneta.Business;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BadaniaLekarskieKonfiguracja.JsonModel
{
    public class JsonStanowisko
    {
        [DataMember(Name = "ID")]
        public int ID { get; set; }
        [DataMember(Name = "Nazwa")]
        public string Nazwa { get; set; }
        /// <summary>
        /// Holds parameter IDs, not parameter objects, so names and types are taken from the
        /// parameter configuration at load time.
        /// </summary>
        [DataMember(Name = "Parametry")]
        public System.Collections.Generic.ICollection<int> Parametry { get; set; }
        
        public static List<JsonStanowisko> PobierzGrupy(Session session)
        {
            var retString = Tools.PobierzJSON(session, Config.ConfigBadaniaLekarskie.ErpRodzajUstawien.Stanowiska);
            return Tools.DeserializerJSON<JsonStanowisko>(retString);
        }

        public static List<Model.Stanowisko> PobierzGrupyConfig(Session session)
        {
            //Konwersja na list obiektów jsonowych które można modyfikować w modelu
            var listaStanowisk = PobierzGrupy(session); 
            
            //Wyrzut listy z konwertacją
            return CastToMapowanieStanowisko(listaStanowisk,session);
        }

        public static string ZapiszGrupyConfig(List<Model.Stanowisko> list, Session session)
        {
            var listJsonStanowisk = CastToMapowanieStanowisko(list);

            var retString = Tools.SerializeJSON(listJsonStanowisk);
            if (Tools.ZapiszJSON(session, retString, Config.ConfigBadaniaLekarskie.ErpRodzajUstawien.Stanowiska))
                return "Zapisano";
            else
                return "Błąd zapisu";
        }

        #region Castowanie

        /// <summary>
        /// Faktyczna metoda konwersji na model Soneta Stanowisko
        /// </summary>
        /// <param name="listaJson"></param>
        /// <returns></returns>
        public static List<Model.Stanowisko> CastToMapowanieStanowisko(List<JsonStanowisko> listaJson, Session session)
        {
            List<Model.Stanowisko> tempList = new List<Model.Stanowisko>();

            // Loaded once per call and shared by all workstations, so loading workstations also
            // reads the parameter setting.
            var listaParametrowBadan = JsonParametrBadania.PobierzGrupyConfig(session);

            foreach(JsonStanowisko jstanowisko in listaJson)
            {
                ArrayListParametryStanowiska parametryStanowiska = new ArrayListParametryStanowiska();
                // Each stored ID is matched against every loaded parameter. For IDs [3, 7] and
                // parameters with IDs 1, 3 and 5, only parameter 3 is added and 7 is dropped
                // without error; if two parameters had ID 3, both would be added. A null Parametry
                // makes this foreach throw.
                foreach (int jParametrStanowiskaID in jstanowisko.Parametry)
                {
                    foreach(Model.ParametrBadania parametrBadania in listaParametrowBadan)
                    {
                        if(parametrBadania.ID == jParametrStanowiskaID)
                            parametryStanowiska.Add(new ParametrStanowiska(session) { ParametrBadania = parametrBadania});
                    }
                }
                tempList.Add(new Model.Stanowisko(session)
                {
                    ID = jstanowisko.ID,
                    Nazwa = jstanowisko.Nazwa,
                    Parametry = parametryStanowiska
                });

            }

            return tempList;
        }



        /// <summary>
        /// Konwersja na model Jsonowy Stanowisko z Modelu Stanowisko
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static List<JsonStanowisko> CastToMapowanieStanowisko(List<Model.Stanowisko> list)
        {
            List<JsonStanowisko> tempList = new List<JsonStanowisko>();

            foreach(Model.Stanowisko stanowisko in list)
            {
                List<int> parametryStanowiska = new List<int>();
                // A workstation without a parameter list is saved with an empty ID list; otherwise
                // the IDs follow the list order.
                if (stanowisko.Parametry != null)
                {
                    foreach (ParametrStanowiska par in stanowisko.Parametry)
                    {
                        parametryStanowiska.Add(par.ParametrBadania.ID);
                    }
                }
                tempList.Add(new JsonStanowisko()
                {
                    ID = stanowisko.ID,
                    Nazwa = stanowisko.Nazwa,
                    Parametry =  parametryStanowiska
                });

            }

            return tempList;
        }
        #endregion
    }
}
