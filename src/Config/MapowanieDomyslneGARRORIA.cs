using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using BadaniaLekarskieKonfiguracja.Model;

namespace BadaniaLekarskieKonfiguracja.Config;

/// <summary>
/// Static factory of default catalogue data. Every call builds fresh objects in the given session,
/// so entities from separate calls are distinct instances even when their IDs match.
/// </summary>
public class MapowanieDomyślneGARRORIA
{
    /// <summary>
    /// Builds the risk factor catalogue. The ID values are the keys that GetStanowiska uses to
    /// attach factors to positions, so renumbering an entry silently changes which factor every
    /// position refers to.
    /// </summary>
    public static List<ParametrBadania> GetParametryBadania(Session session)
    {
        // A new list on each call, so callers get instances they own and can add to the session
        // without sharing state.
        var lista = new List<ParametrBadania>();

        // Dane dla parametrów badania - 'ID' przyda się dla możliwości podstawienia wartości domyślnych do Stanowisk
        lista.Add(new ParametrBadania(session) {ID = 1, Nazwa = "PRACA W ZIMNYM I WILGOTNYM MIKROKLIMACIE", Typ = TypParametrBadania.Fizyczne});
        // The same Nazwa can occur under different types, as with "OBSŁUGA MASZYN" at ID 5
        // (Fizyczne) and ID 13 (OkreslenieStanowiska). Only ID tells them apart, so no lookup
        // should go by name.
        lista.Add(new ParametrBadania(session) {ID = 2, Nazwa = "PRACA 3 ZMIANOWA", Typ = TypParametrBadania.Fizyczne});
        lista.Add(new ParametrBadania(session) {ID = 3, Nazwa = "DŹWIGANIE CIĘŻARÓW", Typ = TypParametrBadania.Fizyczne});
        lista.Add(new ParametrBadania(session) {ID = 4, Nazwa = "DŹWIGANIE, PRZESUWANIE CIĘŻKICH RZECZY", Typ = TypParametrBadania.Fizyczne});
        lista.Add(new ParametrBadania(session) {ID = 5, Nazwa = "OBSŁUGA MASZYN", Typ = TypParametrBadania.Fizyczne});
        lista.Add(new ParametrBadania(session) {ID = 6, Nazwa = "STRES", Typ = TypParametrBadania.Fizyczne});
        lista.Add(new ParametrBadania(session) {ID = 7, Nazwa = "PRACA POD PRESJĄ CZASU", Typ = TypParametrBadania.Fizyczne});
        lista.Add(new ParametrBadania(session) {ID = 8, Nazwa = "KIEROWANIE PRACĄ BRYGADY", Typ = TypParametrBadania.Fizyczne});
        lista.Add(new ParametrBadania(session) {ID = 9, Nazwa = "AMONIAK", Typ = TypParametrBadania.Chemiczne});
        lista.Add(new ParametrBadania(session) {ID = 10, Nazwa = "ŚRODKI CHEMICZNE DO MYCIA MASZYN", Typ = TypParametrBadania.Chemiczne});
        lista.Add(new ParametrBadania(session) {ID = 11, Nazwa = "MIKROORGANIZMY CHOROBOTWÓRCZE, KTÓRE MOGĄ ROZWINĄĆ SIĘ W SUROWCU", Typ = TypParametrBadania.Biologiczne});
        lista.Add(new ParametrBadania(session) {ID = 12, Nazwa = "PRACA PRZY PRODUKCJI PÓŁPRODUKTÓW DO KARM ZWIERZĘCYCH", Typ = TypParametrBadania.OkreslenieStanowiska});
        lista.Add(new ParametrBadania(session) {ID = 13, Nazwa = "OBSŁUGA MASZYN", Typ = TypParametrBadania.OkreslenieStanowiska});
        lista.Add(new ParametrBadania(session) {ID = 14, Nazwa = "PRZYJMOWANIE SUROWCA", Typ = TypParametrBadania.OkreslenieStanowiska});
        lista.Add(new ParametrBadania(session) {ID = 15, Nazwa = "SORTOWANIE SUROWCA", Typ = TypParametrBadania.OkreslenieStanowiska});
        lista.Add(new ParametrBadania(session) {ID = 16, Nazwa = "MYCIE POJEMNIKÓW", Typ = TypParametrBadania.OkreslenieStanowiska});
        lista.Add(new ParametrBadania(session) {ID = 17, Nazwa = "ZARZĄDZANIE PRACĄ PODLEGŁYCH PRACOWNIKÓW", Typ = TypParametrBadania.OkreslenieStanowiska});
        lista.Add(new ParametrBadania(session) {ID = 18, Nazwa = "OBSŁUGA MASZYN I WÓZKÓW WIDŁOWYCH", Typ = TypParametrBadania.OkreslenieStanowiska});
        lista.Add(new ParametrBadania(session) {ID = 19, Nazwa = "SPORZĄDZANIE ETYKIET", Typ = TypParametrBadania.OkreslenieStanowiska});

        // The order of this list does not matter to lookups, since GetParametrBadaniaID matches on
        // ID rather than position.
        return lista;
    }
    
    /// <summary>
    /// Builds the default positions, each with its own list of factor links. Each lookup rebuilds
    /// the whole factor catalogue, so one call here creates the 19 factors once per link, about 70
    /// times in total.
    /// </summary>
    public static List<Stanowisko> GetStanowiska(Session session)
    {
        var lista = new List<Stanowisko>();
        // This initial empty list becomes the factor list of position 1, so "PRACOWNIK PRODUKCJI -
        // KOBIETY" starts with no factors. Each later position gets a freshly created list, so no
        // two positions share one.
        var listaParametrow = new ArrayListParametryStanowiska();

        #region PRODUKCJA
        
        // PRACOWNIK PRODUKCJI - KOBIETY
        lista.Add(new Stanowisko(session)
        {
            ID = 1,
            Nazwa = "PRACOWNIK PRODUKCJI - KOBIETY",
            Parametry = listaParametrow
        });

        // STARSZY PRACOWNIK PRODUKCJI
        listaParametrow = new ArrayListParametryStanowiska
        {
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 1)}, // 1. PRACA W ZIMNYM I WILGOTNYM MIKROKLIMACIE
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 2)}, // 2. PRACA 3 ZMIANOWA
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 9)}, // 9. AMONIAK
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 10)}, // 10. ŚRODKI CHEMICZNE DO MYCIA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 11)}, // 11. MIKROORGANIZMY CHOROBOTWÓRCZE, KTÓRE MOGĄ ROZWINĄĆ SIĘ W SUROWCU
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 12)}, // 12. PRACA PRZY PRODUKCJI PÓŁPRODUKTÓW DO KARM ZWIERZĘCYCH
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 13)}, // 13. OBSŁUGA MASZYN
        };

        // ID values 1 to 9 are the keys that GetZestawy uses. Changing one moves that position
        // into or out of the named sets.
        lista.Add(new Stanowisko(session)
        {
            ID = 2,
            Nazwa = "STARSZY PRACOWNIK PRODUKCJI",
            Parametry = listaParametrow
        });

        // OPERATOR MASZYN
        listaParametrow = new ArrayListParametryStanowiska
        {
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 1)}, // 1. PRACA W ZIMNYM I WILGOTNYM MIKROKLIMACIE
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 2)}, // 2. PRACA 3 ZMIANOWA
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 9)}, // 9. AMONIAK
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 10)}, // 10. ŚRODKI CHEMICZNE DO MYCIA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 11)}, // 11. MIKROORGANIZMY CHOROBOTWÓRCZE, KTÓRE MOGĄ ROZWINĄĆ SIĘ W SUROWCU
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 12)}, // 12. PRACA PRZY PRODUKCJI PÓŁPRODUKTÓW DO KARM ZWIERZĘCYCH
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 18)}, // 18. OBSŁUGA MASZYN I WÓZKÓW WIDŁOWYCH
        };

        // Position 3 has the same factors as position 6 (1, 2, 9, 10, 11, 12, 18). Editing one
        // does not update the other.
        lista.Add(new Stanowisko(session)
        {
            ID = 3,
            Nazwa = "OPERATOR MASZYN",
            Parametry = listaParametrow
        });
        
        // OPERATOR WÓZKÓW WIDŁOWYCH
        listaParametrow = new ArrayListParametryStanowiska
        {
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 1)}, // 1. PRACA W ZIMNYM I WILGOTNYM MIKROKLIMACIE
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 2)}, // 2. PRACA 3 ZMIANOWA
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 5)}, // 5. OBSŁUGA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 6)}, // 6. STRES
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 7)}, // 7. PRACA POD PRESJĄ CZASU
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 9)}, // 9. AMONIAK
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 10)}, // 10. ŚRODKI CHEMICZNE DO MYCIA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 11)}, // 11. MIKROORGANIZMY CHOROBOTWÓRCZE, KTÓRE MOGĄ ROZWINĄĆ SIĘ W SUROWCU
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 12)}, // 12. PRACA PRZY PRODUKCJI PÓŁPRODUKTÓW DO KARM ZWIERZĘCYCH
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 13)}, // 13. OBSŁUGA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 14)}, // 14. PRZYJMOWANIE SUROWCA
        };

        // Positions 4, 5 and 7 list the identical eleven factors. Each has its own list and its
        // own link objects.
        lista.Add(new Stanowisko(session)
        {
            ID = 4,
            Nazwa = "OPERATOR WÓZKÓW WIDŁOWYCH",
            Parametry = listaParametrow
        });
        
        // BRYGADZISTA ZMIANY
        listaParametrow = new ArrayListParametryStanowiska
        {
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 1)}, // 1. PRACA W ZIMNYM I WILGOTNYM MIKROKLIMACIE
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 2)}, // 2. PRACA 3 ZMIANOWA
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 5)}, // 5. OBSŁUGA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 6)}, // 6. STRES
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 7)}, // 7. PRACA POD PRESJĄ CZASU
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 9)}, // 9. AMONIAK
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 10)}, // 10. ŚRODKI CHEMICZNE DO MYCIA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 11)}, // 11. MIKROORGANIZMY CHOROBOTWÓRCZE, KTÓRE MOGĄ ROZWINĄĆ SIĘ W SUROWCU
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 12)}, // 12. PRACA PRZY PRODUKCJI PÓŁPRODUKTÓW DO KARM ZWIERZĘCYCH
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 13)}, // 13. OBSŁUGA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 14)}, // 14. PRZYJMOWANIE SUROWCA
        };

        // Same factor set as positions 4 and 7. Each is kept in a separate list, so a change must
        // be repeated in all three.
        lista.Add(new Stanowisko(session)
        {
            ID = 5,
            Nazwa = "BRYGADZISTA ZMIANY",
            Parametry = listaParametrow
        });
        
        // PRACOWNIK PRODUKCJI
        listaParametrow = new ArrayListParametryStanowiska
        {
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 1)}, // 1. PRACA W ZIMNYM I WILGOTNYM MIKROKLIMACIE
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 2)}, // 2. PRACA 3 ZMIANOWA
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 9)}, // 9. AMONIAK
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 10)}, // 10. ŚRODKI CHEMICZNE DO MYCIA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 11)}, // 11. MIKROORGANIZMY CHOROBOTWÓRCZE, KTÓRE MOGĄ ROZWINĄĆ SIĘ W SUROWCU
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 12)}, // 12. PRACA PRZY PRODUKCJI PÓŁPRODUKTÓW DO KARM ZWIERZĘCYCH
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 18)}, // 18. OBSŁUGA MASZYN I WÓZKÓW WIDŁOWYCH
        };

        // The factor list here matches position 3's.
        lista.Add(new Stanowisko(session)
        {
            ID = 6,
            Nazwa = "PRACOWNIK PRODUKCJI",
            Parametry = listaParametrow
        });
        
        // OPERATOR ROBOTA
        listaParametrow = new ArrayListParametryStanowiska
        {
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 1)}, // 1. PRACA W ZIMNYM I WILGOTNYM MIKROKLIMACIE
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 2)}, // 2. PRACA 3 ZMIANOWA
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 5)}, // 5. OBSŁUGA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 6)}, // 6. STRES
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 7)}, // 7. PRACA POD PRESJĄ CZASU
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 9)}, // 9. AMONIAK
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 10)}, // 10. ŚRODKI CHEMICZNE DO MYCIA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 11)}, // 11. MIKROORGANIZMY CHOROBOTWÓRCZE, KTÓRE MOGĄ ROZWINĄĆ SIĘ W SUROWCU
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 12)}, // 12. PRACA PRZY PRODUKCJI PÓŁPRODUKTÓW DO KARM ZWIERZĘCYCH
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 13)}, // 13. OBSŁUGA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 14)}, // 14. PRZYJMOWANIE SUROWCA
        };

        // Matches positions 4 and 5.
        lista.Add(new Stanowisko(session)
        {
            ID = 7,
            Nazwa = "OPERATOR ROBOTA",
            Parametry = listaParametrow
        });
        
        // OPERATOR MYJKI
        listaParametrow = new ArrayListParametryStanowiska
        {
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 1)}, // 1. PRACA W ZIMNYM I WILGOTNYM MIKROKLIMACIE
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 2)}, // 2. PRACA 3 ZMIANOWA
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 4)}, // 4. DŹWIGANIE, PRZESUWANIE CIĘŻKICH RZECZY
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 9)}, // 9. AMONIAK
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 10)}, // 10. ŚRODKI CHEMICZNE DO MYCIA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 11)}, // 11. MIKROORGANIZMY CHOROBOTWÓRCZE, KTÓRE MOGĄ ROZWINĄĆ SIĘ W SUROWCU
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 12)}, // 12. PRACA PRZY PRODUKCJI PÓŁPRODUKTÓW DO KARM ZWIERZĘCYCH
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 17)}, // 17. ZARZĄDZANIE PRACĄ PODLEGŁYCH PRACOWNIKÓW
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 18)}, // 18. OBSŁUGA MASZYN I WÓZKÓW WIDŁOWYCH
        };

        // Positions 8 and 9 share the same nine factors, including 17, which is the only place
        // factor 17 is used.
        lista.Add(new Stanowisko(session)
        {
            ID = 8,
            Nazwa = "OPERATOR MYJKI",
            Parametry = listaParametrow
        });
        
        // PRZYJĘCIE TOWARÓW
        listaParametrow = new ArrayListParametryStanowiska
        {
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 1)}, // 1. PRACA W ZIMNYM I WILGOTNYM MIKROKLIMACIE
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 2)}, // 2. PRACA 3 ZMIANOWA
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 4)}, // 4. DŹWIGANIE, PRZESUWANIE CIĘŻKICH RZECZY
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 9)}, // 9. AMONIAK
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 10)}, // 10. ŚRODKI CHEMICZNE DO MYCIA MASZYN
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 11)}, // 11. MIKROORGANIZMY CHOROBOTWÓRCZE, KTÓRE MOGĄ ROZWINĄĆ SIĘ W SUROWCU
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 12)}, // 12. PRACA PRZY PRODUKCJI PÓŁPRODUKTÓW DO KARM ZWIERZĘCYCH
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 17)}, // 17. ZARZĄDZANIE PRACĄ PODLEGŁYCH PRACOWNIKÓW
            new ParametrStanowiska(session) {ParametrBadania = GetParametrBadaniaID(session, 18)}, // 18. OBSŁUGA MASZYN I WÓZKÓW WIDŁOWYCH
        };

        // Factors 3, 8, 15, 16 and 19 are defined in the catalogue but linked to no position here.
        lista.Add(new Stanowisko(session)
        {
            ID = 9,
            Nazwa = "PRZYJĘCIE TOWARÓW",
            Parametry = listaParametrow
        });
        
        #endregion
        
        // Returns nine positions. The region marker groups them all under production.
        return lista;
    }

    /// <summary>
    /// Builds the named sets of positions. Sets overlap freely; position 3 appears in sets 2, 3, 4
    /// and 5. These entities have no ID, so Nazwa is what distinguishes them.
    /// </summary>
    public static List<Zestaw> GetZestawy(Session session)
    {
        var lista = new List<Zestaw>();

        // Zestaw1
        var listaStanowisk = new ArrayListStanowiskaZestawu
        {
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 1)} // PRACOWNIK PRODUKCJI - KOBIETY
        };

        // Each position lookup calls GetStanowiska, which rebuilds all positions with their
        // factors. The 15 lookups in this method therefore repeat that whole build 15 times.
        lista.Add(new Zestaw(session) {Nazwa = "Zestaw1", Stanowiska = listaStanowisk});

        // Zestaw2
        listaStanowisk = new ArrayListStanowiskaZestawu
        {
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 2)}, // STARSZY PRACOWNIK PRODUKCJI
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 3)}, // OPERATOR MASZYN
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 4)} // OPERATOR WÓZKÓW WIDŁOWYCH
        };

        // Each set gets a new list object, so the set and its links are not shared with any other
        // set.
        lista.Add(new Zestaw(session) {Nazwa = "Zestaw2", Stanowiska = listaStanowisk});

        // Zestaw3
        listaStanowisk = new ArrayListStanowiskaZestawu
        {
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 3)}, // OPERATOR MASZYN
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 4)}, // OPERATOR WÓZKÓW WIDŁOWYCH
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 5)}, // BRYGADZISTA ZMIANY
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 7)} // OPERATOR ROBOTA
        };

        lista.Add(new Zestaw(session) {Nazwa = "Zestaw3", Stanowiska = listaStanowisk});

        // Zestaw4
        listaStanowisk = new ArrayListStanowiskaZestawu
        {
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 3)}, // OPERATOR MASZYN
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 6)}, // PRACOWNIK PRODUKCJI
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 8)}, // OPERATOR MYJKI
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 9)} // PRZYJĘCIE TOWARÓW
        };

        lista.Add(new Zestaw(session) {Nazwa = "Zestaw4", Stanowiska = listaStanowisk});

        // Zestaw5
        listaStanowisk = new ArrayListStanowiskaZestawu
        {
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 3)}, // OPERATOR MASZYN
            new StanowiskoZestawu(session) {Stanowisko = GetStanowiskoID(session, 6)} // PRACOWNIK PRODUKCJI
        };

        lista.Add(new Zestaw(session) {Nazwa = "Zestaw5", Stanowiska = listaStanowisk});

        // Returns five sets. Positions 1, 2 and 6 are each in fewer sets than position 3.
        return lista;
    }
    
    // Pomocnicze metody GetParametrBadaniaID() i GetStanowiskoID()
    private static ParametrBadania GetParametrBadaniaID(Session session, int id)
    {
        // The match is on ID. An ID that is not in the catalogue yields null, and that null is
        // then stored as the link's ParametrBadania without any check.
        return GetParametryBadania(session).Where(p => p.ID.Equals(id)).FirstOrDefault();
    }
    
    private static Stanowisko GetStanowiskoID(Session session, int id)
    {
        // The match is on ID. An unknown ID yields null, and that null ends up in
        // StanowiskoZestawu.Stanowisko. The returned object is a new instance and is not the one
        // that GetStanowiska handed back earlier.
        return GetStanowiska(session).Where(p => p.ID.Equals(id)).FirstOrDefault();
    }
    
}
