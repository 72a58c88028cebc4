/*
 * Loads the stored list of examination parameters as JSON and turns each entry into a
 * session-bound Model.ParametrBadania. It also writes an edited model list back by the same steps
 * in reverse. PobierzGrupy fetches and deserializes the raw entries, and PobierzGrupyConfig maps
 * them to the model. ZapiszGrupyConfig maps model objects back to this type, serializes them and
 * saves them under the ParametryBadania setting kind. The workstation mapping calls
 * PobierzGrupyConfig to turn parameter IDs into objects.
 */
using Newtonsoft.Json;
using Soneta.Business;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BadaniaLekarskieKonfiguracja.JsonModel
{
    public class JsonParametrBadania
    {
        [DataMember(Name = "ID")]
        public int ID { get; set; }
        [DataMember(Name = "Nazwa")]
        public string Nazwa { get; set; }
        [DataMember(Name = "Typ")]
        public Model.TypParametrBadania Typ { get; set; }
        


        /// <summary>
        /// Returns the entries as stored, with no session attached; the same setting kind is used
        /// here and in ZapiszGrupyConfig, so a save is what a later load reads back.
        /// </summary>
        public static List<JsonParametrBadania> PobierzGrupy(Session session)
        {
            var retString = Tools.PobierzJSON(session, Config.ConfigBadaniaLekarskie.ErpRodzajUstawien.ParametryBadania);
            return Tools.DeserializerJSON<JsonParametrBadania>(retString);
        }

        public static List<Model.ParametrBadania> PobierzGrupyConfig(Session session)
        {
            //Konwersja na list obiektów jsonowych które można modyfikować w modelu
            var listaParametrowBadania = PobierzGrupy(session); 

            //Wyrzut listy z konwertacją
            
            return CastToMapowanieParametrBadania(listaParametrowBadania, session);
        }

        /// <summary>
        /// Reports the outcome as text rather than by throwing: "Zapisano" when Tools.ZapiszJSON
        /// returns true, "Błąd zapisu" otherwise.
        /// </summary>
        public static string ZapiszGrupyConfig(List<Model.ParametrBadania> list, Session session)
        {
            var listJsonParametrowBadania = CastToMapowanieJsonParametrBadania(list);

            var retString = Tools.SerializeJSON(listJsonParametrowBadania);
            if (Tools.ZapiszJSON(session, retString, Config.ConfigBadaniaLekarskie.ErpRodzajUstawien.ParametryBadania))
                return "Zapisano";
            else
                return "Błąd zapisu";
        }

        #region Castowanie

        /// <summary>
        /// Faktyczna metoda konwersji na model Soneta ParametrBadania
        /// </summary>
        /// <param name="listaJson"></param>
        /// <returns></returns>
        public static List<Model.ParametrBadania> CastToMapowanieParametrBadania(List<JsonParametrBadania> listaJson, Session session)
        {
            List<Model.ParametrBadania> tempList = new List<Model.ParametrBadania>();

            // Keeps the input order and copies ID, Nazwa and Typ one to one; an empty input gives
            // an empty list, while a null input makes the foreach throw.
            foreach (JsonParametrBadania jparametr in listaJson)
            {
                tempList.Add(new Model.ParametrBadania(session)
                {
                    ID = jparametr.ID,
                    Nazwa = jparametr.Nazwa,
                    Typ = jparametr.Typ
                });

            }

            return tempList;
        }



        /// <summary>
        /// Konwersja na model Jsonowy ParamatrBadania
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static List<JsonParametrBadania> CastToMapowanieJsonParametrBadania(List<Model.ParametrBadania> list)
        {
            List<JsonParametrBadania> tempList = new List<JsonParametrBadania>();

            foreach (Model.ParametrBadania parametr in list)
            {
                tempList.Add(new JsonParametrBadania()
                {
                    ID = parametr.ID,
                    Nazwa = parametr.Nazwa,
                    Typ = parametr.Typ
                });

            }

            return tempList;
        }
        #endregion
    }
}
