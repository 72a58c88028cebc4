/*
 * Wraps one position for the print dialog with its name, a copy of its parameters and the shared
 * print parameters. Toggling DoUzycia rebuilds the parameter selection from scratch. It first
 * clears every selected item in the six parameter groups of WydrukParams. For each position in
 * StanowiskaList marked for use, it then marks the group item whose name matches each of that
 * position's parameters, and it finally raises a change notification. A parameter shared by
 * several positions stays selected while any of them is in use.
 */
using BadaniaLekarskieKonfiguracja.Model;
using Soneta.Business;
using System.Collections.Generic;
using System.Linq;

namespace BadaniaLekarskieKonfiguracja.Wydruk.Models
{
    public class StanowiskoWydruk : ContextBase
    {
        public StanowiskoWydruk(Context cx, Stanowisko stanowisko, WydrukParams wydrukParams)
            : base(cx)
        {
            Params = wydrukParams;

            Nazwa = stanowisko.Nazwa;
            Parametry = new List<ParametrStanowiska>();
            // The references are copied into a new list, so later changes to the position's own
            // list do not appear here, although the ParametrStanowiska objects themselves are
            // shared.
            foreach (ParametrStanowiska p in stanowisko.Parametry)
                Parametry.Add(p);
            
        }

        public List<ParametrStanowiska> Parametry
        {
            get;
            set;
        }

        public WydrukParams Params
        { 
            get;
            set;
        }

        public string Nazwa
        {
            get;
        }

        bool doUzycia = false;
        public bool DoUzycia
        {
            get
            {
                return doUzycia;
            }
            set
            {
                // The new value is stored before the rebuild, so this position's state already
                // counts when StanowiskaList is scanned below, provided it is one of that list's
                // entries.
                doUzycia = value;

                // odznacz wszystkie zaznaczone parametry
                foreach (var param in Params.CzynnosciStanowiska.Where(p => p.DoUzycia))
                    param.DoUzycia = false;
                foreach (var param in Params.Fizyczne.Where(p => p.DoUzycia))
                    param.DoUzycia = false;
                foreach (var param in Params.Pyły.Where(p => p.DoUzycia))
                    param.DoUzycia = false;
                foreach (var param in Params.Chemiczne.Where(p => p.DoUzycia))
                    param.DoUzycia = false;
                foreach (var param in Params.Biologiczne.Where(p => p.DoUzycia))
                    param.DoUzycia = false;
                foreach (var param in Params.Inne.Where(p => p.DoUzycia))
                    param.DoUzycia = false;

                // zaznacza parametry wg stanowisk, które są do użycia
                foreach (var stanowisko in Params.StanowiskaList.Where(s => s.DoUzycia))
                {
                    foreach (var param in stanowisko.Parametry)
                    {
                        switch (param.Typ)
                        {
                            case TypParametrBadania.OkreslenieStanowiska:
                                // Items are matched by name, not ID. Every parameter of a used
                                // position needs an item of the same name in its group, because
                                // FirstOrDefault yields null when none matches.
                                Params.CzynnosciStanowiska.Where(p => p.Nazwa == param.Nazwa).FirstOrDefault().DoUzycia = true;
                                break;
                            case TypParametrBadania.Fizyczne:
                                Params.Fizyczne.Where(p => p.Nazwa == param.Nazwa).FirstOrDefault().DoUzycia = true;
                                break;
                            case TypParametrBadania.Pyły:
                                Params.Pyły.Where(p => p.Nazwa == param.Nazwa).FirstOrDefault().DoUzycia = true;
                                break;
                            case TypParametrBadania.Chemiczne:
                                Params.Chemiczne.Where(p => p.Nazwa == param.Nazwa).FirstOrDefault().DoUzycia = true;
                                break;
                            case TypParametrBadania.Biologiczne:
                                Params.Biologiczne.Where(p => p.Nazwa == param.Nazwa).FirstOrDefault().DoUzycia = true;
                                break;
                            case TypParametrBadania.Inne:
                                Params.Inne.Where(p => p.Nazwa == param.Nazwa).FirstOrDefault().DoUzycia = true;
                                break;
                            // A type outside the six groups leaves the selection unchanged.
                            default:
                                break;
                        }
                    }
                }
                // The notification is raised only after the whole rebuild, so observers see the
                // final selection.
                OnChanged();
            }
        }
    }
}
