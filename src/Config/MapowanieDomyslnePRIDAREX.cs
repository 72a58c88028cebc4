/*
 * Builds a fixed default configuration: four examination parameters with IDs 1 to 4, one
 * workstation with ID 1 holding all four, and one set holding that workstation. Every call creates
 * new objects on the given session. The ID lookups rebuild the whole source list each time, so the
 * parameters inside the workstation are separate instances that match the top-level ones only by
 * ID and field values.
 */
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using BadaniaLekarskieKonfiguracja.Model;

namespace BadaniaLekarskieKonfiguracja.Config
{
    public class MapowanieDomyslnePRIDAREX
    {
        public static List<ParametrBadania> GetParametryBadania(Session session)
        {
            List<ParametrBadania> par = new List<ParametrBadania>();

            par.Add(new ParametrBadania(session)
            {
                ID = 1,
                Nazwa = "Fizyczne",
                Typ = TypParametrBadania.Fizyczne
            });
            par.Add(new ParametrBadania(session)
            {
                ID = 2,
                Nazwa = "Chemiczne",
                Typ = TypParametrBadania.Chemiczne
            });
            par.Add(new ParametrBadania(session)
            {
                ID = 3,
                Nazwa = "Biologiczne",
                Typ = TypParametrBadania.Biologiczne
            });
            par.Add(new ParametrBadania(session)
            {
                ID = 4,
                Nazwa = "Określenie stanowiska",
                Typ = TypParametrBadania.OkreslenieStanowiska
            });
            return par;
        }

        public static List<Stanowisko> GetStanowiska(Session session)
        {
            List<Stanowisko> stanowiska = new List<Stanowisko>();
            stanowiska.Add(new Stanowisko(session)
            {
                ID = 1,
                Nazwa = "Stanowisko",
                Parametry = new ArrayListParametryStanowiska()
                {
                    new ParametrStanowiska(session)
                    {
                        // GetParametrBadaniaID builds the full four-item list on each call, so
                        // this initializer builds it four times, once per parameter.
                        ParametrBadania = GetParametrBadaniaID(session, 1)
                    },
                    new ParametrStanowiska(session)
                    {
                        ParametrBadania = GetParametrBadaniaID(session, 2)
                    },
                    new ParametrStanowiska(session)
                    {
                        ParametrBadania = GetParametrBadaniaID(session, 3)
                    },
                    new ParametrStanowiska(session)
                    {
                        ParametrBadania = GetParametrBadaniaID(session, 4)
                    }
                }
            });
            return stanowiska;
        }

        public static List<Zestaw> GetZestawy(Session session)
        {
            List<Zestaw> zestawy = new List<Zestaw>();
            zestawy.Add(new Zestaw(session)
            {
                Nazwa = "Zestaw",
                Stanowiska = new ArrayListStanowiskaZestawu()
                {
                    new StanowiskoZestawu(session)
                    {
                        // GetStanowiskoID calls GetStanowiska, which itself runs four parameter
                        // lookups, to fetch the workstation with ID 1.
                        Stanowisko = GetStanowiskoID(session, 1)
                    }
                }
            });
            return zestawy;
        }

        /// <summary>
        /// Both lookups rebuild their list and search it by ID; FirstOrDefault returns null when no
        /// item matches, for example for id 5.
        /// </summary>
        static ParametrBadania GetParametrBadaniaID(Session session, int id)
            => GetParametryBadania(session)
                .Where(p => p.ID.Equals(id))
                .FirstOrDefault();
        static Stanowisko GetStanowiskoID(Session session, int id)
            => GetStanowiska(session)
                .Where(p => p.ID.Equals(id))
                .FirstOrDefault();
    }
}
