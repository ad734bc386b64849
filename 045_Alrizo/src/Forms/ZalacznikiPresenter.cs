/*
 * Connects an attachment view to the attachment service for one owning object. WyswietlWidok loads
 * that object's attachments into the view and shows it. The add, open and remove actions then work
 * on the view's selection and list. ZapiszListeZalacznikow writes the view's list back through the
 * service. Widok and ObiektZZalacznikami must be set before these methods run, as they are read
 * without null checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Alrizo.Baza;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.GUI.Forms.Zalaczniki;

namespace Alrizo.GUI.Forms.Zalaczniki
{
    public class ZalacznikiPresenter
    {
        private MyXPObject obiektZZalaczniami;
        /// <summary>
        /// Only handed to the view in WyswietlWidok; the add and remove methods here never read it.
        /// </summary>
        private bool       tylkoDoOdczytu;
        private IZalacznikiWidok widok;
        private ZalacznikiSrw    zalacznikiSrw;

        public ZalacznikiPresenter()
        {
            zalacznikiSrw = new ZalacznikiSrw();
        }

        public MyXPObject ObiektZZalacznikami
        {
            get
            {
                return obiektZZalaczniami;
            }
            set
            {
                obiektZZalaczniami = value;
            }
        }

        public bool TylkoDoOdczytu
        {
            get
            {
                return tylkoDoOdczytu;
            }
            set
            {
                tylkoDoOdczytu = value;
            }
        }

        public IZalacznikiWidok Widok
        {
            get
            {
                return widok;
            }
            set
            {
                widok = value;
            }
        }

        /// <summary>
        /// Returns without any change when the path or the name is null or empty. The service
        /// creates the attachment for the owning object. The name, category and creation time are
        /// then set, and an added-history entry is stamped with the current operator.
        /// </summary>
        public virtual void DodajZalacznik(string sciezkaDoPliku,
                                           string nazwaZalacznika,
                                           string kategoria, string sciezkaDoPlikuSieciowa = "")
        {
            Zalacznik zalacznik = null;

            if (!string.IsNullOrEmpty(sciezkaDoPliku) && !string.IsNullOrEmpty(nazwaZalacznika))
            {
                zalacznik               = zalacznikiSrw.UtworzZalacznikDlaObiektu(sciezkaDoPliku, nazwaZalacznika, ObiektZZalacznikami,sciezkaDoPlikuSieciowa);
                zalacznik.Nazwa         = nazwaZalacznika;
                zalacznik.Kategoria     = kategoria;
                zalacznik.DataUtworzenia = DateTime.Now;
                zalacznik.HistoriaZalacznika.Add(new ZalacznikHistoria(zalacznik.Session)
                    {
                        Akcja      = Akcja.Dodano,
                        Operator   = Db.Mag.Operator,
                        DataWpisu  = DateTime.Now
                    });
                // The attachment is appended to the view's list before the refresh, so selecting
                // it afterwards targets a row the view already shows.
                Widok.ListaZalacznikow.Add(zalacznik);
                Widok.OdswiezWidok();
                Widok.WybranyZalacznik = zalacznik;
            }
        }

        public virtual void OtworzZalacznik()
        {
            Zalacznik zalacznik = Widok.WybranyZalacznik;

            if (zalacznik != null)
            {
                // The service resolves the stored path; a missing file leads to the view's
                // missing-file message rather than an exception.
                var sciezkaDoPliku = zalacznikiSrw.PobierzSciezkeDoZalacznika(zalacznik);

                if (File.Exists(sciezkaDoPliku))
                {
                    // UseShellExecute lets the operating system open the file with its associated
                    // application instead of running it as a program.
                    var info = new ProcessStartInfo
                    {
                        FileName        = sciezkaDoPliku,
                        UseShellExecute = true
                    };

                    Process.Start(info);
                }
                else
                {
                    Widok.WyswietlInfoBrakTakiegoPliku(zalacznik);
                }
            }
            else
            {
                Widok.WyswietlInfoBrakWybranegoZalacznika();
            }
        }

        public virtual void UsunZalacznik()
        {
            Zalacznik zalacznik = Widok.WybranyZalacznik;

            if (zalacznik != null)
            {
                // The removal history entry is added and saved on the attachment before the
                // service removes it, so the deletion record is persisted first.
                zalacznik.HistoriaZalacznika.Add(new ZalacznikHistoria(zalacznik.Session)
                                                 {
                                                     Akcja      = Akcja.Usunieto,
                                                     DataWpisu  = DateTime.Now,
                                                     Operator   = Db.Mag.Operator
                                                 });
                zalacznik.Save();
                zalacznikiSrw.UsunZalacznik(zalacznik);
                Widok.ListaZalacznikow.Remove(zalacznik);
                Widok.OdswiezWidok();
            }
            else
            {
                Widok.WyswietlInfoBrakWybranegoZalacznika();
            }
        }

        public virtual void WyswietlWidok()
        {
            var listaZalacznikow = zalacznikiSrw.PobierzZalacznikiDlaObiektu<Zalacznik>(ObiektZZalacznikami);
            // This list object becomes the one later edited by DodajZalacznik and UsunZalacznik
            // and saved by ZapiszListeZalacznikow.
            Widok.ListaZalacznikow = listaZalacznikow;
            Widok.TylkoDoOdczytu   = TylkoDoOdczytu;
            Widok.Pokaz();
        }

        public virtual void ZapiszListeZalacznikow()
        {
            // Saves the view's current list, including additions and removals made since the view
            // was shown.
            zalacznikiSrw.ZapiszListeZalacznikowDlaObiektu<Zalacznik>(obiektZZalaczniami, Widok.ListaZalacznikow);
        }
    }
}
