/*
 * Loads one round of the pool: it parses every stored round date, posts twice to the group address
 * (once for the round's matches, once for whether the user already saved picks), then, in the
 * branch for the current round number, fills up to eight rows with team names and logos. Match ids
 * are the round number times ten plus the row, so round 3 owns ids 31 to 38. Once the round's FQ
 * date has passed, saving and every pick control are disabled. Saved picks load before results,
 * and results load only after the R date. On Android a popup page is closed when loading ends or
 * fails.
 */
using FFImageLoading.Forms;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using belvivex.Models;
using System.Globalization;
using Plugin.FilePicker.Abstractions;
using Plugin.FilePicker;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;

namespace belvivex.Views
{
    public partial class PoolsGroup : ContentPage
    {
        int room, idUsuario_crear, id, jornada, matches;
        object email;
        string poolsExist, dateNext, poolsSave;
        LoadMatches loadMatches;
        HttpClient clientLoadMatches, clientExistPools, clientLoadResult, clientLoadPoolsExist;
        string selectionP1, selectionP2, selectionP3, selectionP4, selectionP5, selectionP6, selectionP7, selectionP8;
        string idPartidoP1, idPartidoP2, idPartidoP3, idPartidoP4, idPartidoP5, idPartidoP6, idPartidoP7, idPartidoP8;
        bool blLP1, blLP2, blLP3, blLP4, blLP5, blLP6, blLP7, blLP8;
        bool blEP1, blEP2, blEP3, blEP4, blEP5, blEP6, blEP7, blEP8;
        bool blVP1, blVP2, blVP3, blVP4, blVP5, blVP6, blVP7, blVP8;

        /// <summary>
        /// One round of a group pool for the signed-in member (PoolsGroupLJ): its matches, the
        /// member's picks (saved with btnSave) and, once the round is over, the result.
        /// </summary>
        public PoolsGroup(int room, int idUsuario_crear, int jornada)
        {
            InitializeComponent();
            this.room = room;
            this.idUsuario_crear = idUsuario_crear;
            this.jornada = jornada;
            id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
            email = Application.Current.Properties[Settings.EMAIL_SHARED_PREF];
            clientLoadMatches = new HttpClient();
            clientExistPools = new HttpClient();
            clientLoadResult = new HttpClient();
            clientLoadPoolsExist = new HttpClient();
            btnGoBack.Clicked += (s, e) => Navigation.PopModalAsync();
            btnSave.Clicked += (s, e) => savePools();
            btnDetail.Clicked += (s, e) => slPools.IsVisible = !slPools.IsVisible;
            loadGroupMatches();
        }

        void localP1_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blLP1 == false)
            {
                selectionP1 = "local";
                localP1.Source = "Checked.png";
                blLP1 = true;
                empateP1.Source = "Unchecked.png";
                blEP1 = false;
                visitanteP1.Source = "Unchecked.png";
                blVP1 = false;
            }
        }

        void empateP1_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blEP1 == false)
            {
                selectionP1 = "empate";
                empateP1.Source = "Checked.png";
                blEP1 = true;
                localP1.Source = "Unchecked.png";
                blLP1 = false;
                visitanteP1.Source = "Unchecked.png";
                blVP1 = false;
            }
        }

        void visitanteP1_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blVP1 == false)
            {
                selectionP1 = "visitante";
                visitanteP1.Source = "Checked.png";
                blVP1 = true;
                empateP1.Source = "Unchecked.png";
                blEP1 = false;
                localP1.Source = "Unchecked.png";
                blLP1 = false;
            }
        }

        void localP2_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blLP2 == false)
            {
                selectionP2 = "local";
                localP2.Source = "Checked.png";
                blLP2 = true;
                empateP2.Source = "Unchecked.png";
                blEP2 = false;
                visitanteP2.Source = "Unchecked.png";
                blVP2 = false;
            }
        }

        void empateP2_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blEP2 == false)
            {
                selectionP2 = "empate";
                empateP2.Source = "Checked.png";
                blEP2 = true;
                localP2.Source = "Unchecked.png";
                blLP2 = false;
                visitanteP2.Source = "Unchecked.png";
                blVP2 = false;
            }
        }

        void visitanteP2_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blVP2 == false)
            {
                selectionP2 = "visitante";
                visitanteP2.Source = "Checked.png";
                blVP2 = true;
                empateP2.Source = "Unchecked.png";
                blEP2 = false;
                localP2.Source = "Unchecked.png";
                blLP2 = false;
            }
        }

        void localP3_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blLP3 == false)
            {
                selectionP3 = "local";
                localP3.Source = "Checked.png";
                blLP3 = true;
                empateP3.Source = "Unchecked.png";
                blEP3 = false;
                visitanteP3.Source = "Unchecked.png";
                blVP3 = false;
            }
        }

        void empateP3_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blEP3 == false)
            {
                selectionP3 = "empate";
                empateP3.Source = "Checked.png";
                blEP3 = true;
                localP3.Source = "Unchecked.png";
                blLP3 = false;
                visitanteP3.Source = "Unchecked.png";
                blVP3 = false;
            }
        }

        void visitanteP3_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blVP3 == false)
            {
                selectionP3 = "visitante";
                visitanteP3.Source = "Checked.png";
                blVP3 = true;
                empateP3.Source = "Unchecked.png";
                blEP3 = false;
                localP3.Source = "Unchecked.png";
                blLP3 = false;
            }
        }

        void localP4_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blLP4 == false)
            {
                selectionP4 = "local";
                localP4.Source = "Checked.png";
                blLP4 = true;
                empateP4.Source = "Unchecked.png";
                blEP4 = false;
                visitanteP4.Source = "Unchecked.png";
                blVP4 = false;
            }
        }

        void empateP4_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blEP4 == false)
            {
                selectionP4 = "empate";
                empateP4.Source = "Checked.png";
                blEP4 = true;
                localP4.Source = "Unchecked.png";
                blLP4 = false;
                visitanteP4.Source = "Unchecked.png";
                blVP4 = false;
            }
        }

        void visitanteP4_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blVP4 == false)
            {
                selectionP4 = "visitante";
                visitanteP4.Source = "Checked.png";
                blVP4 = true;
                empateP4.Source = "Unchecked.png";
                blEP4 = false;
                localP4.Source = "Unchecked.png";
                blLP4 = false;
            }
        }

        void localP5_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blLP5 == false)
            {
                selectionP5 = "local";
                localP5.Source = "Checked.png";
                blLP5 = true;
                empateP5.Source = "Unchecked.png";
                blEP5 = false;
                visitanteP5.Source = "Unchecked.png";
                blVP5 = false;
            }
        }

        void empateP5_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blEP5 == false)
            {
                selectionP5 = "empate";
                empateP5.Source = "Checked.png";
                blEP5 = true;
                localP5.Source = "Unchecked.png";
                blLP5 = false;
                visitanteP5.Source = "Unchecked.png";
                blVP5 = false;
            }
        }

        void visitanteP5_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blVP5 == false)
            {
                selectionP5 = "visitante";
                visitanteP5.Source = "Checked.png";
                blVP5 = true;
                empateP5.Source = "Unchecked.png";
                blEP5 = false;
                localP5.Source = "Unchecked.png";
                blLP5 = false;
            }
        }

        void localP6_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blLP6 == false)
            {
                selectionP6 = "local";
                localP6.Source = "Checked.png";
                blLP6 = true;
                empateP6.Source = "Unchecked.png";
                blEP6 = false;
                visitanteP6.Source = "Unchecked.png";
                blVP6 = false;
            }
        }

        void empateP6_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blEP6 == false)
            {
                selectionP6 = "empate";
                empateP6.Source = "Checked.png";
                blEP6 = true;
                localP6.Source = "Unchecked.png";
                blLP6 = false;
                visitanteP6.Source = "Unchecked.png";
                blVP6 = false;
            }
        }

        void visitanteP6_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blVP6 == false)
            {
                selectionP6 = "visitante";
                visitanteP6.Source = "Checked.png";
                blVP6 = true;
                empateP6.Source = "Unchecked.png";
                blEP6 = false;
                localP6.Source = "Unchecked.png";
                blLP6 = false;
            }
        }

        void localP7_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blLP7 == false)
            {
                selectionP7 = "local";
                localP7.Source = "Checked.png";
                blLP7 = true;
                empateP7.Source = "Unchecked.png";
                blEP7 = false;
                visitanteP7.Source = "Unchecked.png";
                blVP7 = false;
            }
        }

        void empateP7_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blEP7 == false)
            {
                selectionP7 = "empate";
                empateP7.Source = "Checked.png";
                blEP7 = true;
                localP7.Source = "Unchecked.png";
                blLP7 = false;
                visitanteP7.Source = "Unchecked.png";
                blVP7 = false;
            }
        }

        void visitanteP7_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blVP7 == false)
            {
                selectionP7 = "visitante";
                visitanteP7.Source = "Checked.png";
                blVP7 = true;
                empateP7.Source = "Unchecked.png";
                blEP7 = false;
                localP7.Source = "Unchecked.png";
                blLP7 = false;
            }
        }

        void localP8_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blLP8 == false)
            {
                selectionP8 = "local";
                localP8.Source = "Checked.png";
                blLP8 = true;
                empateP8.Source = "Unchecked.png";
                blEP8 = false;
                visitanteP8.Source = "Unchecked.png";
                blVP8 = false;
            }
        }

        void empateP8_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (blEP8 == false)
            {
                selectionP8 = "empate";
                empateP8.Source = "Checked.png";
                blEP8 = true;
                localP8.Source = "Unchecked.png";
                blLP8 = false;
                visitanteP8.Source = "Unchecked.png";
                blVP8 = false;
            }
        }

        /// <summary>
        /// The three outcome images of match 8 work as a single-choice group. Choosing the visitor
        /// records it in selectionP8, shows Checked.png on visitanteP8, and puts the draw and home
        /// images and flags back to unchecked. After this runs, blVP8 is the only one of the three
        /// flags that is true.
        /// </summary>
        void visitanteP8_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            // The guard makes a second tap on an already chosen visitor do nothing: it neither
            // unchecks the image nor clears selectionP8.
            if (blVP8 == false)
            {
                // selectionP8 holds the picked outcome as a word; this handler only ever writes
                // visitante into it.
                selectionP8 = "visitante";
                visitanteP8.Source = "Checked.png";
                blVP8 = true;
                // Each image change is paired with its flag, so the image shown and the flag never
                // disagree. The draw and home sides both return to Unchecked.png and false.
                empateP8.Source = "Unchecked.png";
                blEP8 = false;
                localP8.Source = "Unchecked.png";
                blLP8 = false;
            }
        }

        /// <summary>
        /// Inputs are the instance fields jornada, id, room and idUsuario_crear, which must be set
        /// before the call. Outputs are widget state plus the fields loadMatches, matches,
        /// poolsExist and dateNext, left on the instance for other members to read. Being async
        /// void, it hands control back to its caller at the first await, so the caller cannot await
        /// it; the rows fill in later as the two requests complete.
        /// </summary>
        public async void loadGroupMatches()
        {
            /* ******************* ********** DATES MATCHES ************** ******** ******** */
            string formattab = "HH:mm:ss MM/dd/yyyy";
            // Used only for parsing. In a custom layout the '/' and ':' characters stand for the
            // culture's date and time separators, so when parsing they are taken from es-MX rather
            // than from the device's own culture.
            System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("es-MX");
            // Device local time, so every deadline below is judged by the phone's clock and time
            // zone. The stored dates carry no zone, and CompareTo looks only at the clock values,
            // not at the kind of date.
            DateTime oDate_Main = DateTime.Now;
            // Writing now out in the same layout keeps whole seconds only; milliseconds have no
            // place in it.
            string rDate_Main = (oDate_Main).ToString(formattab, provider);
            // Parsing that text back gives a "now" cut to whole seconds, on the same footing as
            // the stored dates. With a cutoff of 18:00:00, a clock reading 18:00:00.900 becomes
            // 18:00:00, compares as equal and leaves picks open; at 18:00:01 they lock.
            DateTime outputDate_Main = DateTime.ParseExact(rDate_Main, formattab, provider);

            // Each round has three stored strings: the base date, the FQ date and the R date. In
            // the round branches below, the FQ date is both the header text and the cutoff after
            // which picks lock, and the R date is the point after which results are requested.
            string rdate1 = (Settings.fechaJornada1);
            // ParseExact accepts only the exact layout: a value that is null, lacks the seconds or
            // uses another separator throws. All sixty round settings are parsed on every call,
            // whichever round is shown, so each of them must already hold a valid value before
            // this page loads any round.
            DateTime outputDate1 = DateTime.ParseExact(rdate1, formattab, provider);

            // Round 1's FQ date. The jornada 1 branch formats it into the header and compares it
            // with now to decide whether picks can still be edited.
            string rdate1FQ = (Settings.fechaJornada1FQ);
            // Kept as a DateTime so the comparison below is chronological; comparing the raw
            // strings would order by hour first, since the layout starts with the time.
            DateTime outputDate1FQ = DateTime.ParseExact(rdate1FQ, formattab, provider);

            // Round 1's R date. Once now is strictly later, the jornada 1 branch asks for results
            // after it has asked for saved picks.
            string rdate1R = (Settings.fechaJornada1R);
            DateTime outputDate1R = DateTime.ParseExact(rdate1R, formattab, provider);

            /* ********** J2 ********** */
            string rdate2 = (Settings.fechaJornada2);
            // Rounds 2 to 15 repeat the same three settings with the round number in the name
            // (fechaJornadaN, fechaJornadaNFQ, fechaJornadaNR); each triple is read only by the
            // branch whose jornada equals N.
            DateTime outputDate2 = DateTime.ParseExact(rdate2, formattab, provider);

            string rdate2FQ = (Settings.fechaJornada2FQ);
            // Round 2's cutoff for editing picks, compared with now in the jornada == 2 branch.
            DateTime outputDate2FQ = DateTime.ParseExact(rdate2FQ, formattab, provider);

            string rdate2R = (Settings.fechaJornada2R);
            // Round 2's results gate, compared with now in the jornada == 2 branch.
            DateTime outputDate2R = DateTime.ParseExact(rdate2R, formattab, provider);

            /* ********** J3 ********** */
            string rdate3 = (Settings.fechaJornada3);
            DateTime outputDate3 = DateTime.ParseExact(rdate3, formattab, provider);

            string rdate3FQ = (Settings.fechaJornada3FQ);
            // Round 3's cutoff; it also supplies the round 3 header text.
            DateTime outputDate3FQ = DateTime.ParseExact(rdate3FQ, formattab, provider);

            string rdate3R = (Settings.fechaJornada3R);
            // Round 3's results gate.
            DateTime outputDate3R = DateTime.ParseExact(rdate3R, formattab, provider);

            /* ********** J4 ********** */
            string rdate4 = (Settings.fechaJornada4);
            DateTime outputDate4 = DateTime.ParseExact(rdate4, formattab, provider);

            string rdate4FQ = (Settings.fechaJornada4FQ);
            // Round 4's cutoff and header date.
            DateTime outputDate4FQ = DateTime.ParseExact(rdate4FQ, formattab, provider);

            string rdate4R = (Settings.fechaJornada4R);
            DateTime outputDate4R = DateTime.ParseExact(rdate4R, formattab, provider);

            /* ********** J5 ********** */
            string rdate5 = (Settings.fechaJornada5);
            DateTime outputDate5 = DateTime.ParseExact(rdate5, formattab, provider);

            string rdate5FQ = (Settings.fechaJornada5FQ);
            DateTime outputDate5FQ = DateTime.ParseExact(rdate5FQ, formattab, provider);

            string rdate5R = (Settings.fechaJornada5R);
            // Round 5's results gate; from here on each triple follows the same role split as
            // round 1.
            DateTime outputDate5R = DateTime.ParseExact(rdate5R, formattab, provider);

            /* ********** J6 ********** */
            string rdate6 = (Settings.fechaJornada6);
            DateTime outputDate6 = DateTime.ParseExact(rdate6, formattab, provider);

            string rdate6FQ = (Settings.fechaJornada6FQ);
            DateTime outputDate6FQ = DateTime.ParseExact(rdate6FQ, formattab, provider);

            string rdate6R = (Settings.fechaJornada6R);
            DateTime outputDate6R = DateTime.ParseExact(rdate6R, formattab, provider);

            /* ********** J7 ********** */
            string rdate7 = (Settings.fechaJornada7);
            DateTime outputDate7 = DateTime.ParseExact(rdate7, formattab, provider);

            string rdate7FQ = (Settings.fechaJornada7FQ);
            DateTime outputDate7FQ = DateTime.ParseExact(rdate7FQ, formattab, provider);

            string rdate7R = (Settings.fechaJornada7R);
            DateTime outputDate7R = DateTime.ParseExact(rdate7R, formattab, provider);

            /* ********** J8 ********** */
            string rdate8 = (Settings.fechaJornada8);
            DateTime outputDate8 = DateTime.ParseExact(rdate8, formattab, provider);

            string rdate8FQ = (Settings.fechaJornada8FQ);
            DateTime outputDate8FQ = DateTime.ParseExact(rdate8FQ, formattab, provider);

            string rdate8R = (Settings.fechaJornada8R);
            DateTime outputDate8R = DateTime.ParseExact(rdate8R, formattab, provider);

            /* ********** J9 ********** */
            string rdate9 = (Settings.fechaJornada9);
            DateTime outputDate9 = DateTime.ParseExact(rdate9, formattab, provider);

            string rdate9FQ = (Settings.fechaJornada9FQ);
            DateTime outputDate9FQ = DateTime.ParseExact(rdate9FQ, formattab, provider);

            string rdate9R = (Settings.fechaJornada9R);
            DateTime outputDate9R = DateTime.ParseExact(rdate9R, formattab, provider);

            /* ********** J10 ********** */
            string rdate10 = (Settings.fechaJornada10);
            DateTime outputDate10 = DateTime.ParseExact(rdate10, formattab, provider);

            string rdate10FQ = (Settings.fechaJornada10FQ);
            DateTime outputDate10FQ = DateTime.ParseExact(rdate10FQ, formattab, provider);

            string rdate10R = (Settings.fechaJornada10R);
            // Two-digit round numbers just extend the setting name; this is round 10's results
            // gate, read where jornada == 10.
            DateTime outputDate10R = DateTime.ParseExact(rdate10R, formattab, provider);

            /* ********** J11 ********** */
            string rdate11 = (Settings.fechaJornada11);
            DateTime outputDate11 = DateTime.ParseExact(rdate11, formattab, provider);

            string rdate11FQ = (Settings.fechaJornada11FQ);
            DateTime outputDate11FQ = DateTime.ParseExact(rdate11FQ, formattab, provider);

            string rdate11R = (Settings.fechaJornada11R);
            DateTime outputDate11R = DateTime.ParseExact(rdate11R, formattab, provider);

            /* ********** J12 ********** */
            string rdate12 = (Settings.fechaJornada12);
            DateTime outputDate12 = DateTime.ParseExact(rdate12, formattab, provider);

            string rdate12FQ = (Settings.fechaJornada12FQ);
            DateTime outputDate12FQ = DateTime.ParseExact(rdate12FQ, formattab, provider);

            string rdate12R = (Settings.fechaJornada12R);
            // Round 12's results gate, read where jornada == 12.
            DateTime outputDate12R = DateTime.ParseExact(rdate12R, formattab, provider);

            /* ********** J13 ********** */
            string rdate13 = (Settings.fechaJornada13);
            DateTime outputDate13 = DateTime.ParseExact(rdate13, formattab, provider);

            string rdate13FQ = (Settings.fechaJornada13FQ);
            DateTime outputDate13FQ = DateTime.ParseExact(rdate13FQ, formattab, provider);

            string rdate13R = (Settings.fechaJornada13R);
            DateTime outputDate13R = DateTime.ParseExact(rdate13R, formattab, provider);

            /* ********** J14 ********** */
            string rdate14 = (Settings.fechaJornada14);
            DateTime outputDate14 = DateTime.ParseExact(rdate14, formattab, provider);

            string rdate14FQ = (Settings.fechaJornada14FQ);
            DateTime outputDate14FQ = DateTime.ParseExact(rdate14FQ, formattab, provider);

            string rdate14R = (Settings.fechaJornada14R);
            DateTime outputDate14R = DateTime.ParseExact(rdate14R, formattab, provider);

            /* ********** J15 ********** */
            string rdate15 = (Settings.fechaJornada15);
            DateTime outputDate15 = DateTime.ParseExact(rdate15, formattab, provider);

            string rdate15FQ = (Settings.fechaJornada15FQ);
            DateTime outputDate15FQ = DateTime.ParseExact(rdate15FQ, formattab, provider);

            string rdate15R = (Settings.fechaJornada15R);
            // Round 15's results gate; round 15 is the last numbered branch, filling rows from ids
            // 151 to 158.
            DateTime outputDate15R = DateTime.ParseExact(rdate15R, formattab, provider);

            /* ********** OCTAVOS ********** */
            string rdateOctavos = (Settings.fechaOctavos);
            // Knockout stages use named settings instead of numbers, and each is matched to a
            // round number after 15: Octavos is jornada 16, Cuartos 17, Semifinales 18, Puesto 19
            // and Final 20.
            DateTime outputDateOctavos = DateTime.ParseExact(rdateOctavos, formattab, provider);

            string rdateOctavosFQ = (Settings.fechaOctavosFQ);
            // Octavos cutoff, compared in the jornada == 16 branch, which fills eight rows like a
            // numbered round.
            DateTime outputDateOctavosFQ = DateTime.ParseExact(rdateOctavosFQ, formattab, provider);

            string rdateOctavosR = (Settings.fechaOctavosR);
            DateTime outputDateOctavosR = DateTime.ParseExact(rdateOctavosR, formattab, provider);

            /* ********** CUARTOS ********** */
            string rdateCuartos = (Settings.fechaCuartos);
            // Cuartos triple, read only in the jornada == 17 branch, which fills four rows.
            DateTime outputDateCuartos = DateTime.ParseExact(rdateCuartos, formattab, provider);

            string rdateCuartosFQ = (Settings.fechaCuartosFQ);
            DateTime outputDateCuartosFQ = DateTime.ParseExact(rdateCuartosFQ, formattab, provider);

            string rdateCuartosR = (Settings.fechaCuartosR);
            DateTime outputDateCuartosR = DateTime.ParseExact(rdateCuartosR, formattab, provider);

            /* ********** SEMIFINALES ********** */
            string rdateSemifinales = (Settings.fechaSemifinales);
            // Semifinales triple, read only in the jornada == 18 branch, which fills two rows.
            DateTime outputDateSemifinales = DateTime.ParseExact(rdateSemifinales, formattab, provider);

            string rdateSemifinalesFQ = (Settings.fechaSemifinalesFQ);
            DateTime outputDateSemifinalesFQ = DateTime.ParseExact(rdateSemifinalesFQ, formattab, provider);

            string rdateSemifinalesR = (Settings.fechaSemifinalesR);
            DateTime outputDateSemifinalesR = DateTime.ParseExact(rdateSemifinalesR, formattab, provider);

            /* ********** PUESTO3 ********** */
            string rdatePuesto = (Settings.fechaPuesto);
            // Puesto triple, read only in the jornada == 19 branch, which fills a single row.
            DateTime outputDatePuesto = DateTime.ParseExact(rdatePuesto, formattab, provider);

            string rdatePuestoFQ = (Settings.fechaPuestoFQ);
            DateTime outputDatePuestoFQ = DateTime.ParseExact(rdatePuestoFQ, formattab, provider);

            string rdatePuestoR = (Settings.fechaPuestoR);
            DateTime outputDatePuestoR = DateTime.ParseExact(rdatePuestoR, formattab, provider);

            /* ********** FINAL ********** */
            string rdateFinal = (Settings.fechaFinal);
            // Final triple, read only in the jornada == 20 branch, which also fills a single row.
            DateTime outputDateFinal = DateTime.ParseExact(rdateFinal, formattab, provider);

            string rdateFinalFQ = (Settings.fechaFinalFQ);
            DateTime outputDateFinalFQ = DateTime.ParseExact(rdateFinalFQ, formattab, provider);

            string rdateFinalR = (Settings.fechaFinalR);
            // Parsing ends here. After this point the only settings read are the rFecha texts
            // shown in each branch's results line.
            DateTime outputDateFinalR = DateTime.ParseExact(rdateFinalR, formattab, provider);


            // Everything from the requests to the end of the round branches runs inside this try.
            // A failed request, a reply that cannot be deserialized, a missing match list, a null
            // logo or a non-numeric existence reply all jump to the catch, which skips every step
            // still pending in the branch.
            try
            {
                // Both requests go to the same group address; the server is told which action to
                // run by the marker key each form carries, loadMatches or existPools. An address
                // that is not a valid absolute URI throws here and goes to the catch.
                var uri = new Uri(Settings.GROUP);

                // Form-encoded body holding the round number and the loadMatches marker; round 16,
                // for example, is sent as the text "16".
                var formContent1 = new FormUrlEncodedContent(new[]
                {
                        new KeyValuePair<string, string>("idJornada", jornada.ToString()),
                        new KeyValuePair<string, string>("loadMatches", "loadMatches")
                    });
                // Awaiting keeps the UI responsive while the request is in flight. When the method
                // starts on the UI thread, the code after the await resumes there, and the widget
                // updates below depend on that.
                HttpResponseMessage response1 = await clientLoadMatches.PostAsync(uri, formContent1);
                // By default PostAsync has already buffered the whole response body before
                // completing, so waiting on Result here reads from memory instead of the network.
                // The text goes straight to the deserializer.
                string contenido1 = response1.Content.ReadAsStringAsync().Result;
                // The reply must be a JSON object whose partidos list holds the round's matches.
                // If the text deserializes to nothing or the list is absent, the next line throws
                // and control goes to the catch.
                loadMatches = JsonConvert.DeserializeObject<LoadMatches>(contenido1);

                // The count is stored in the matches field and also decides which rows are shown.
                matches = loadMatches.partidos.Count;
                // Only counts of 1, 2, 3, 4 and 8 change visibility, each showing that many rows
                // from the top; a four-match round makes rows one to four visible. Any other
                // count, zero included, leaves every row as it already was.
                if (matches == 1)
                {
                    // Single match: only the first row is shown.
                    slP1.IsVisible = true;
                }
                else if (matches == 2)
                {
                    // Two matches show rows one and two.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                }
                else if (matches == 3)
                {
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                }
                else if (matches == 4)
                {
                    // Four matches show rows one to four.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                    slP4.IsVisible = true;
                }
                else if (matches == 8)
                {
                    // Eight matches use every row slot the page has, as a numbered round or
                    // Octavos does.
                    slP1.IsVisible = true;
                    slP2.IsVisible = true;
                    slP3.IsVisible = true;
                    slP4.IsVisible = true;
                    slP5.IsVisible = true;
                    slP6.IsVisible = true;
                    slP7.IsVisible = true;
                    slP8.IsVisible = true;
                }
                // Second form: user id, round, room, the creator id and the existPools marker. It
                // is built only after the match list arrived, so when the first request fails this
                // one is never sent.
                var formContent2 = new FormUrlEncodedContent(new[]
                {
                        new KeyValuePair<string, string>("idUsuario", id.ToString()),
                        new KeyValuePair<string, string>("idJornada", jornada.ToString()),
                        new KeyValuePair<string, string>("room", room.ToString()),
                        new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                        new KeyValuePair<string, string>("existPools", "existPools")
                    });
                // Sent after the rows are made visible, through its own client, clientExistPools,
                // but to the same group address.
                HttpResponseMessage response = await clientExistPools.PostAsync(uri, formContent2);
                // Kept as raw text, not JSON. Each round branch converts it to a number and treats
                // exactly 1 as picks already saved.
                poolsExist = response.Content.ReadAsStringAsync().Result;

                /* ******** ******** ******** ******** ******** ******* JORNADA 1 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 1)
                {
                    // The header shows the FQ date, not the base date, written in the device
                    // culture as weekday name, day without a leading zero and full month name,
                    // with no year or time. The result also stays in dateNext.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate1FQ);
                    lbJornada.Text = dateNext;
                    // The rFechaJ1 setting is shown as stored; it is not parsed, so any text works
                    // here.
                    lbResult.Text = Settings.rFechaJ1;

                    // Each match finds its row by id. Round 1 owns ids 11 to 18, and id minus 10
                    // gives the row: 11 fills row one, 18 fills row eight. Ids outside that range
                    // are ignored, a repeated id overwrites the earlier match, and a row with no
                    // matching id keeps whatever it showed before.
                    foreach (Partido p in loadMatches.partidos)
                    {
                        if (p.idPartido == 11) {
                            // ToString turns the logo field into text, and the implicit string
                            // conversion makes that an image source. A null logo field throws here
                            // and ends the load in the catch, leaving later rows unfilled.
                            ivL1.Source = (p.LocalImagen).ToString();
                            // Home team name on the left label of the row.
                            lbL1.Text = p.Local;
                            // Away team name on the right label of the same row; the order home
                            // then away matches the local and visitante pick controls.
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 12) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 13) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 14) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 15) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 16) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 17) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 18) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // CompareTo is negative when the FQ date is earlier than now, so picks lock
                    // strictly after the cutoff: at exactly the cutoff second they stay open.
                    if (outputDate1FQ.CompareTo(outputDate_Main) < 0)
                    {
                        // The lock runs before saved picks are loaded, so those picks appear in
                        // controls that can no longer be changed.
                        btnSave.IsVisible = false;
                        // All eight rows' local, visitor and draw choices are disabled whatever
                        // the match count, so rows left hidden above are locked as well.
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // Convert.ToInt16 parses the existence reply in the current culture and
                    // accepts surrounding white space, so "1" and "1" followed by a newline both
                    // match. "0" skips loading picks and a null reply counts as 0. Text that is
                    // not a number, or lies outside the Int16 range, throws into the catch.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Called without await, after the lock step and before the result step.
                        jornada1_1();
                    }

                    // Results are requested only once the R date is strictly earlier than now.
                    // This does not depend on whether picks exist or whether the FQ cutoff has
                    // passed.
                    if (outputDate1R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada1_1_loadResult();
                    }

                    // Stopping the busy indicator is the last step of the branch, after picks and
                    // results have been requested.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 2 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 2)
                {
                    // Round 2 header from its FQ date, in the same weekday, day and month layout
                    // as round 1.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate2FQ);
                    lbJornada.Text = dateNext;
                    // Round 2 results line, shown as stored.
                    lbResult.Text = Settings.rFechaJ2;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 2 owns ids 21 to 28, row equal to id minus 20: 21 fills row one,
                        // 24 row four, 28 row eight.
                        if (p.idPartido == 21)
                        {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 22) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 23) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 24) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 25) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 26) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 27) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 28) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 2's picks lock once its FQ date is earlier than now, to the second.
                    if (outputDate2FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    // Same existence test as round 1; only a reply of exactly 1 requests round 2's
                    // saved picks.
                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Saved picks for round 2, requested after the controls have been locked
                        // or left open.
                        jornada2_1();
                    }

                    // Round 2 results are requested once its R date has passed.
                    if (outputDate2R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada2_1_loadResult();
                    }

                    // Indicator stopped at the end of round 2's branch.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 3 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 3)
                {
                    // Round 3 header from its FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate3FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ3;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 3 owns ids 31 to 38; 35 fills row five, so the row is always the
                        // id minus the round times ten.
                        if (p.idPartido == 31) {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 32) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 33) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 34) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 35) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 36) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 37) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 38) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 3 locks strictly after its FQ cutoff.
                    if (outputDate3FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Round 3 saved picks, only when the existence reply equals 1.
                        jornada3_1();
                    }

                    // Round 3 results once its R date is strictly earlier than now.
                    if (outputDate3R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada3_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 4 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 4)
                {
                    // Round 4 header from its FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate4FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ4;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 4 owns ids 41 to 48; 47 fills row seven.
                        if (p.idPartido == 41) {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 42) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 43) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 44) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 45) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 46) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 47) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 48) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 4 locks strictly after its FQ cutoff.
                    if (outputDate4FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Round 4 saved picks, when the existence reply equals 1.
                        jornada4_1();
                    }

                    // Round 4 results gate on its R date.
                    if (outputDate4R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada4_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 5 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 5)
                {
                    // Round 5 header from its FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate5FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ5;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 5 owns ids 51 to 58; 52 fills row two.
                        if (p.idPartido == 51) {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 52) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 53) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 54) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 55) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 56) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 57) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 58) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 5 locks strictly after its FQ cutoff.
                    if (outputDate5FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Round 5 saved picks, when the existence reply equals 1.
                        jornada5_1();
                    }

                    // Round 5 results gate on its R date.
                    if (outputDate5R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada5_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 6 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 6)
                {
                    // Round 6 header from its FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate6FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ6;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 6 owns ids 61 to 68; 66 fills row six.
                        if (p.idPartido == 61) {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 62) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 63) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 64) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 65) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 66) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 67) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 68) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 6 locks strictly after its FQ cutoff.
                    if (outputDate6FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Round 6 saved picks, when the existence reply equals 1.
                        jornada6_1();
                    }

                    // Round 6 results gate on its R date.
                    if (outputDate6R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada6_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 7 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 7)
                {
                    // Round 7 header from its FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate7FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ7;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 7 owns ids 71 to 78; 73 fills row three.
                        if (p.idPartido == 71) {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 72) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 73) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 74) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 75) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 76) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 77) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 78) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 7 locks strictly after its FQ cutoff.
                    if (outputDate7FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Round 7 saved picks, when the existence reply equals 1.
                        jornada7_1();
                    }

                    // Round 7 results gate on its R date.
                    if (outputDate7R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada7_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 8 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 8)
                {
                    // Round 8 header from its FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate8FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ8;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 8 owns ids 81 to 88; 88 fills row eight.
                        if (p.idPartido == 81) {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 82) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 83) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 84) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 85) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 86) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 87) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 88) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 8 locks strictly after its FQ cutoff.
                    if (outputDate8FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Round 8 saved picks, when the existence reply equals 1.
                        jornada8_1();
                    }

                    // Round 8 results gate on its R date.
                    if (outputDate8R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada8_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 9 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 9)
                {
                    // Round 9 header from its FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate9FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ9;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 9 owns ids 91 to 98; 94 fills row four.
                        if (p.idPartido == 91) {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 92) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 93) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 94) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 95) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 96) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 97) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 98) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 9 locks strictly after its FQ cutoff.
                    if (outputDate9FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Round 9 saved picks, when the existence reply equals 1.
                        jornada9_1();
                    }

                    // Round 9 results gate on its R date.
                    if (outputDate9R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada9_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 10 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 10)
                {
                    // Round 10 header from its FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate10FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ10;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 10 owns ids 101 to 108. The rule still holds with three-digit ids:
                        // 10 × 10 + 3 = 103 fills row three.
                        if (p.idPartido == 101) {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 102) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 103) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 104) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 105) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 106) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 107) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 108) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 10 locks strictly after its FQ cutoff.
                    if (outputDate10FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Round 10 saved picks, when the existence reply equals 1.
                        jornada10_1();
                    }

                    // Round 10 results gate on its R date.
                    if (outputDate10R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada10_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 11 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 11)
                {
                    // Round 11 header from its FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate11FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ11;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 11 owns ids 111 to 118; 115 fills row five.
                        if (p.idPartido == 111) {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 112) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 113) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 114) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 115) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 116) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 117) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 118) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 11 locks strictly after its FQ cutoff.
                    if (outputDate11FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Round 11 saved picks, when the existence reply equals 1.
                        jornada11_1();
                    }

                    // Round 11 results gate on its R date.
                    if (outputDate11R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada11_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 12 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 12)
                {
                    // Round 12 header from its FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate12FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ12;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 12 owns ids 121 to 128; 127 fills row seven.
                        if (p.idPartido == 121) {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 122) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 123) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 124) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 125) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 126) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 127) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 128) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 12 locks strictly after its FQ cutoff.
                    if (outputDate12FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Round 12 saved picks, when the existence reply equals 1.
                        jornada12_1();
                    }


                    // Round 12 results gate on its R date.
                    if (outputDate12R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada12_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 13 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 13)
                {
                    // Round 13 header from its FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate13FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ13;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 13 owns ids 131 to 138; 132 fills row two.
                        if (p.idPartido == 131) {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 132) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 133) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 134) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 135) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 136) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 137) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 138) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 13 locks strictly after its FQ cutoff.
                    if (outputDate13FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Round 13 saved picks, when the existence reply equals 1.
                        jornada13_1();
                    }

                    // Round 13 results gate on its R date.
                    if (outputDate13R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada13_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 14 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 14)
                {
                    // Round 14 header from its FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate14FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ14;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 14 owns ids 141 to 148; 146 fills row six.
                        if (p.idPartido == 141) {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 142) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 143) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 144) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 145) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 146) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 147) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 148) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 14 locks strictly after its FQ cutoff.
                    if (outputDate14FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Round 14 saved picks, when the existence reply equals 1.
                        jornada14_1();
                    }

                    // Round 14 results gate on its R date.
                    if (outputDate14R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada14_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* JORNADA 15 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 15)
                {
                    // Round 15 header from its FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDate15FQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaJ15;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 15 owns ids 151 to 158; 158 fills row eight.
                        if (p.idPartido == 151) {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 152) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 153) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 154) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 155) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 156) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 157) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 158) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Round 15 locks strictly after its FQ cutoff.
                    if (outputDate15FQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Round 15 saved picks, when the existence reply equals 1.
                        jornada15_1();
                    }

                    // Round 15 results gate on its R date.
                    if (outputDate15R.CompareTo(outputDate_Main) < 0)
                    {
                        jornada15_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* OCTAVOS ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 16)
                {
                    // Round 16 takes its header from the Octavos FQ date; its results line comes
                    // from rFechaOctavos.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDateOctavosFQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaOctavos;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 16 owns ids 161 to 168, following the same rule: 16 × 10 + 1 = 161
                        // fills row one and 168 fills row eight.
                        if (p.idPartido == 161)
                        {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 162) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 163) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 164) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 165) {
                            ivL5.Source = (p.LocalImagen).ToString();
                            lbL5.Text = p.Local;
                            lbV5.Text = p.Visitante;
                            ivV5.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 166) {
                            ivL6.Source = (p.LocalImagen).ToString();
                            lbL6.Text = p.Local;
                            lbV6.Text = p.Visitante;
                            ivV6.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 167) {
                            ivL7.Source = (p.LocalImagen).ToString();
                            lbL7.Text = p.Local;
                            lbV7.Text = p.Visitante;
                            ivV7.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 168) {
                            ivL8.Source = (p.LocalImagen).ToString();
                            lbL8.Text = p.Local;
                            lbV8.Text = p.Visitante;
                            ivV8.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Octavos picks lock strictly after the Octavos FQ cutoff.
                    if (outputDateOctavosFQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Octavos saved picks, when the existence reply equals 1.
                        Octavos_1();
                    }

                    // Octavos results once the Octavos R date has passed.
                    if (outputDateOctavosR.CompareTo(outputDate_Main) < 0)
                    {
                        Octavos_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* CUARTOS ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 17)
                {
                    // Round 17 takes its header from the Cuartos FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDateCuartosFQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaCuartos;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 17 owns only ids 171 to 174, filling rows one to four; rows five
                        // to eight are not written in this round.
                        if (p.idPartido == 171)
                        {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 172) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 173) {
                            ivL3.Source = (p.LocalImagen).ToString();
                            lbL3.Text = p.Local;
                            lbV3.Text = p.Visitante;
                            ivV3.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 174) {
                            ivL4.Source = (p.LocalImagen).ToString();
                            lbL4.Text = p.Local;
                            lbV4.Text = p.Visitante;
                            ivV4.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // The lock still disables all eight rows, though only four are filled for
                    // Cuartos.
                    if (outputDateCuartosFQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Cuartos saved picks, when the existence reply equals 1.
                        Cuartos_1();
                    }

                    // Cuartos results once the Cuartos R date has passed.
                    if (outputDateCuartosR.CompareTo(outputDate_Main) < 0)
                    {
                        Cuartos_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* SEMIFINALES ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 18)
                {
                    // Round 18 takes its header from the Semifinales FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDateSemifinalesFQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaSemifinales;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 18 owns only ids 181 and 182, filling rows one and two.
                        if (p.idPartido == 181)
                        {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                        if (p.idPartido == 182) {
                            ivL2.Source = (p.LocalImagen).ToString();
                            lbL2.Text = p.Local;
                            lbV2.Text = p.Visitante;
                            ivV2.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Semifinales picks lock strictly after the Semifinales FQ cutoff, again
                    // across all eight rows.
                    if (outputDateSemifinalesFQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Semifinales saved picks, when the existence reply equals 1.
                        Semifinales_1();
                    }

                    // Semifinales results once the Semifinales R date has passed.
                    if (outputDateSemifinalesR.CompareTo(outputDate_Main) < 0)
                    {
                        Semifinales_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* PUESTO3 ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 19)
                {
                    // Round 19 takes its header from the Puesto FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDatePuestoFQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaPuesto;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 19 owns the single id 191, which fills row one; any other id in
                        // the list is ignored.
                        if (p.idPartido == 191)
                        {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Puesto picks lock strictly after the Puesto FQ cutoff.
                    if (outputDatePuestoFQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Puesto saved picks, when the existence reply equals 1.
                        Puesto_1();
                    }

                    // Puesto results once the Puesto R date has passed.
                    if (outputDatePuestoR.CompareTo(outputDate_Main) < 0)
                    {
                        Puesto_1_loadResult();
                    }

                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
                /* ******** ******** ******** ******** ******** ******* FINAL ******** ******** ******** ******** ******** ******** ******** ********* */
                if (jornada == 20)
                {
                    // Round 20 takes its header from the Final FQ date.
                    dateNext = String.Format("{0:dddd d MMMM}", outputDateFinalFQ);
                    lbJornada.Text = dateNext;
                    lbResult.Text = Settings.rFechaFinal;

                    foreach (Partido p in loadMatches.partidos)
                    {
                        // Round 20 owns the single id 201, which fills row one.
                        if (p.idPartido == 201)
                        {
                            ivL1.Source = (p.LocalImagen).ToString();
                            lbL1.Text = p.Local;
                            lbV1.Text = p.Visitante;
                            ivV1.Source = (p.VisitanteImagen).ToString();
                        }
                    }

                    // Final picks lock strictly after the Final FQ cutoff.
                    if (outputDateFinalFQ.CompareTo(outputDate_Main) < 0)
                    {
                        btnSave.IsVisible = false;
                        localP1.IsEnabled = false;
                        visitanteP1.IsEnabled = false;
                        empateP1.IsEnabled = false;
                        localP2.IsEnabled = false;
                        visitanteP2.IsEnabled = false;
                        empateP2.IsEnabled = false;
                        localP3.IsEnabled = false;
                        visitanteP3.IsEnabled = false;
                        empateP3.IsEnabled = false;
                        localP4.IsEnabled = false;
                        visitanteP4.IsEnabled = false;
                        empateP4.IsEnabled = false;
                        localP5.IsEnabled = false;
                        visitanteP5.IsEnabled = false;
                        empateP5.IsEnabled = false;
                        localP6.IsEnabled = false;
                        visitanteP6.IsEnabled = false;
                        empateP6.IsEnabled = false;
                        localP7.IsEnabled = false;
                        visitanteP7.IsEnabled = false;
                        empateP7.IsEnabled = false;
                        localP8.IsEnabled = false;
                        visitanteP8.IsEnabled = false;
                        empateP8.IsEnabled = false;
                    }

                    if (Convert.ToInt16(poolsExist) == 1)
                    {
                        // Final saved picks, when the existence reply equals 1.
                        Final_1();
                    }

                    // Final results once the Final R date has passed.
                    if (outputDateFinalR.CompareTo(outputDate_Main) < 0)
                    {
                        Final_1_loadResult();
                    }

                    // Indicator stopped at the end of the last round branch.
                    loader.IsRunning = false;
                    loader.IsVisible = false;
                }
            }
            catch
            {
                // Any failure inside the try lands here. On Android the topmost popup page is
                // closed before returning; other platforms return with nothing closed.
                loader.IsRunning = false;
                loader.IsVisible = false;
                if (Device.OS == TargetPlatform.Android)
                {
                    // Awaited so the popup is gone before the method finishes.
                    await Navigation.PopPopupAsync();
                }
                await DisplayAlert("Error", "No se pudieron cargar los partidos.", "OK");
                // Returning here keeps the closing step below from running a second time on the
                // failure path.
                return;
            }

            // Success path: on Android the topmost popup page is closed after every request and
            // widget update above has been issued.
            if (Device.OS == TargetPlatform.Android)
            {
                await Navigation.PopPopupAsync();
            }
        }
    }
}
