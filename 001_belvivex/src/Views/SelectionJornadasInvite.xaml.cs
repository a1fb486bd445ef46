/*
 * Keeps one 0/1 flag per matchday in the jornada1–jornada17 fields; the matching btnJ button flips
 * each flag and its color. The constructor parses the matchday dates from Settings and disables
 * buttons 1–15 once their FQ deadline is earlier than the current time. BtnNext_Clicked (in SelectionJornadasInvite.BtnNext)
 * creates the room and sends the invitations; homePoolsGroup then rebuilds the navigation.
 */
using System;
using System.Net.Http;
using Com.OneSignal;
using belvivex.Controllers;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectionJornadasInvite : ContentPage
    {
        /// <summary>
        /// Each jornadaN field holds the selection state of button btnJN: 0 means not chosen (the
        /// int default, so every matchday starts unchosen) and 1 means chosen. The toggles below
        /// write only these two values, and BtnNext_Clicked reads them both to check that something
        /// is chosen and to decide which records to post.
        /// </summary>
        public int jornada1;
        //objetos de jornadas

        public int jornada2;

        public int jornada3;

        public int jornada4;

        public int jornada5;

        public int jornada6;

        public int jornada7;

        public int jornada8;

        public int jornada9;

        public int jornada10;

        public int jornada11;

        public int jornada12;

        public int jornada13;

        public int jornada14;
        /// <summary>
        /// Matchday 16 and 17 flags follow the same 0/1 rule as the others and count toward the
        /// at-least-one check in BtnNext_Clicked.
        /// </summary>
        public int jornada15;
        public int jornada16;
        public int jornada17;
     
        /// <summary>
        /// Separate clients for the two endpoints; both are created once per page and reused for
        /// every post this page makes.
        /// </summary>
        HttpClient clientSendInvites;
        HttpClient clientCreateRoomUser;

        #region comes from invitePg
        /// <summary>
        /// Pool identifier of the room being shared. It stays 0 unless the code that opens this
        /// page assigns it before Next is pressed, and it is sent as both roomId and idRoom.
        /// </summary>
        public int room;
        /// <summary>
        /// email, name and id are filled from Application.Current.Properties in the constructor and
        /// kept as object, so they are concatenated into the JSON through their ToString text.
        /// </summary>
        object email;
        object name;
        object id;

        #endregion
        /// <summary>
        /// The order inside the constructor matters: InitializeComponent must run first because
        /// every btnJ control used below is created by it.
        /// </summary>
        public SelectionJornadasInvite()
        {
            // Builds the XAML-declared controls (btnJ1–btnJ17, btnGoBack), which are null before
            // this call.
            InitializeComponent();

            // The Properties indexer throws KeyNotFoundException when a key is absent, so this
            // page can only be built after these three stored values have been saved.
            id = Application.Current.Properties[Settings.ID_SHARED_PREF];
            name = Application.Current.Properties[Settings.NOMBRE_SHARED_PREF];
            email = Application.Current.Properties[Settings.EMAIL_SHARED_PREF];
            clientSendInvites = new HttpClient();
            // Caps a buffered response at 256000 bytes; a larger reply makes the post fail with an
            // exception, which BtnNext_Clicked catches and reports with a toast.
            clientSendInvites.MaxResponseContentBufferSize = 256000;

            clientCreateRoomUser = new HttpClient();
            clientCreateRoomUser.MaxResponseContentBufferSize = 256000;

            #region buttons click events

            // Every matchday button uses the same toggle. From 0 the button gets the highlight
            // color and the flag becomes 1; from 1 it turns gray and the flag returns to 0. So two
            // taps leave the matchday unchosen again. Disabled buttons raise no Clicked event, so
            // past-deadline matchdays stay at 0.
            btnJ1.Clicked += delegate
            {
                // The test is against 0, not 1, so any nonzero value is treated as chosen and
                // reset to 0 on the next tap.
                if (jornada1 == 0)
                {
                    btnJ1.BackgroundColor = Color.FromHex("#e56563");
                    jornada1 = 1;
                }
                else
                {
                    btnJ1.BackgroundColor = Color.Gray;
                    jornada1 = 0;
                }
            };

            // Same toggle for matchday 2; the flag and the color always change together.
            btnJ2.Clicked += delegate
            {
                if (jornada2 == 0)
                {
                    btnJ2.BackgroundColor = Color.FromHex("#e56563");
                    jornada2 = 1;
                }
                else
                {
                    btnJ2.BackgroundColor = Color.Gray;
                    jornada2 = 0;
                }
            };

            btnJ3.Clicked += delegate
            {
                if (jornada3 == 0)
                {
                    btnJ3.BackgroundColor = Color.FromHex("#e56563");
                    jornada3 = 1;
                }
                else
                {
                    btnJ3.BackgroundColor = Color.Gray;
                    jornada3 = 0;
                }
            };

            btnJ4.Clicked += delegate
            {
                if (jornada4 == 0)
                {
                    btnJ4.BackgroundColor = Color.FromHex("#e56563");
                    jornada4 = 1;
                }
                else
                {
                    btnJ4.BackgroundColor = Color.Gray;
                    jornada4 = 0;
                }
            };

            btnJ5.Clicked += delegate
            {
                if (jornada5 == 0)
                {
                    btnJ5.BackgroundColor = Color.FromHex("#e56563");
                    jornada5 = 1;
                }
                else
                {
                    btnJ5.BackgroundColor = Color.Gray;
                    jornada5 = 0;
                }
            };

            btnJ6.Clicked += delegate
            {
                if (jornada6 == 0)
                {
                    btnJ6.BackgroundColor = Color.FromHex("#e56563");
                    jornada6 = 1;
                }
                else
                {
                    btnJ6.BackgroundColor = Color.Gray;
                    jornada6 = 0;
                }
            };

            btnJ7.Clicked += delegate
            {
                if (jornada7 == 0)
                {
                    btnJ7.BackgroundColor = Color.FromHex("#e56563");
                    jornada7 = 1;
                }
                else
                {
                    btnJ7.BackgroundColor = Color.Gray;
                    jornada7 = 0;
                }
            };

            btnJ8.Clicked += delegate
            {
                if (jornada8 == 0)
                {
                    btnJ8.BackgroundColor = Color.FromHex("#e56563");
                    jornada8 = 1;
                }
                else
                {
                    btnJ8.BackgroundColor = Color.Gray;
                    jornada8 = 0;
                }
            };

            btnJ9.Clicked += delegate
            {
                if (jornada9 == 0)
                {
                    btnJ9.BackgroundColor = Color.FromHex("#e56563");
                    jornada9 = 1;
                }
                else
                {
                    btnJ9.BackgroundColor = Color.Gray;
                    jornada9 = 0;
                }
            };

            // Same toggle for matchday 10.
            btnJ10.Clicked += delegate
            {
 
                if (jornada10 == 0)
                {
                    btnJ10.BackgroundColor = Color.FromHex("#e56563");
                    jornada10 = 1;
                }
                else
                {
                    btnJ10.BackgroundColor = Color.Gray;
                    jornada10 = 0;
                }
            };

            btnJ11.Clicked += delegate
            {
                if (jornada11 == 0)
                {
                    btnJ11.BackgroundColor = Color.FromHex("#e56563");
                    jornada11 = 1;
                }
                else
                {
                    btnJ11.BackgroundColor = Color.Gray;
                    jornada11 = 0;
                }
            };

            btnJ12.Clicked += delegate
            {
                if (jornada12 == 0)
                {
                    btnJ12.BackgroundColor = Color.FromHex("#e56563");
                    jornada12 = 1;
                }
                else
                {
                    btnJ12.BackgroundColor = Color.Gray;
                    jornada12 = 0;
                }
            };

            btnJ13.Clicked += delegate
            {
                if (jornada13 == 0)
                {
                    btnJ13.BackgroundColor = Color.FromHex("#e56563");
                    jornada13 = 1;
                }
                else
                {
                    btnJ13.BackgroundColor = Color.Gray;
                    jornada13 = 0;
                }
            };

            btnJ14.Clicked += delegate
            {
                if (jornada14 == 0)
                {
                    btnJ14.BackgroundColor = Color.FromHex("#e56563");
                    jornada14 = 1;
                }
                else
                {
                    btnJ14.BackgroundColor = Color.Gray;
                    jornada14 = 0;
                }
            };

            btnJ15.Clicked += delegate
            {
                if (jornada15 == 0)
                {
                    btnJ15.BackgroundColor = Color.FromHex("#e56563");
                    jornada15 = 1;
                }
                else
                {
                    btnJ15.BackgroundColor = Color.Gray;
                    jornada15 = 0;
                }
            };

            // Matchday 16 and 17 use the same toggle. The deadline loop below covers only
            // matchdays 1–15, so these two buttons are never disabled by date.
            btnJ16.Clicked += delegate
            {
                if (jornada16 == 0)
                {
                    btnJ16.BackgroundColor = Color.FromHex("#e56563");
                    jornada16 = 1;
                }
                else
                {
                    btnJ16.BackgroundColor = Color.Gray;
                    jornada16 = 0;
                }
            };

            btnJ17.Clicked += delegate
            {
                if (jornada17 == 0)
                {
                    btnJ17.BackgroundColor = Color.FromHex("#e56563");
                    jornada17 = 1;
                }
                else
                {
                    btnJ17.BackgroundColor = Color.Gray;
                    jornada17 = 0;
                }
            };


            #endregion



            // Goes back by closing this modal and opening a fresh InvitePG. Neither call is
            // awaited, so the push starts while the pop is still running, and the new InvitePG has
            // none of the selections made here.
            btnGoBack.Clicked += (s, e) =>
            {
                Navigation.PopModalAsync();
                Navigation.PushModalAsync(new InvitePG());
            };

            #region fechas validacion pagos/jornadas
            // Three dates are parsed for each matchday 1–15 (plain, FQ and R), but only the FQ
            // values decide below which buttons are disabled.
            DateTime oDate;
            DateTime myDate;
            DateTime dateJor1;
            DateTime dateJor1FQ;
            DateTime dateJor1R;

            //nuevo datetime
            DateTime dateJor2;

            DateTime dateJor2FQ;
            DateTime dateJor2R;
            DateTime dateJor3;

            DateTime dateJor3FQ;

            DateTime dateJor3R;

            //nuevo datetime
            DateTime dateJor4;

            DateTime dateJor4FQ;
            DateTime dateJor4R;
            DateTime dateJor5;

            DateTime dateJor5FQ;
            DateTime dateJor5R;
            DateTime dateJor6;

            DateTime dateJor6FQ;
            DateTime dateJor6R;
            DateTime dateJor7;

            DateTime dateJor7FQ;
            DateTime dateJor7R;
            DateTime dateJor8;

            DateTime dateJor8FQ;
            DateTime dateJor8R;
            DateTime dateJor9;

            DateTime dateJor9FQ;
            DateTime dateJor9R;
            DateTime dateJor10;

            DateTime dateJor10FQ;
            DateTime dateJor10R;
            DateTime dateJor11;

            DateTime dateJor11FQ;
            DateTime dateJor11R;
            DateTime dateJor12;

            DateTime dateJor12FQ;
            DateTime dateJor12R;
            DateTime dateJor13;

            DateTime dateJor13FQ;
            DateTime dateJor13R;
            DateTime dateJor14;

            DateTime dateJor14FQ;
            DateTime dateJor14R;
            DateTime dateJor15;

            DateTime dateJor15FQ;
            DateTime dateJor15R;
            // Pattern shared by the current-time round trip and every Settings date. It has
            // 24-hour time first, then month/day/year, with whole seconds. For example, "18:30:00
            // 07/21/2018"-style text is accepted; any other layout fails.
            string format = "HH:mm:ss MM/dd/yyyy";

            // The es-MX culture supplies the parsing rules. Because the pattern uses only numeric
            // fields and fixed separators, the culture decides no month names here.
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("es-MX");

            // DateTime.Now is local device time. The Settings dates are parsed with no zone, so
            // both sides are compared as plain local clock values.
            oDate = DateTime.Now;
            // Formatting and reparsing drops everything below one second. A current time of
            // 10:15:30.750 becomes 10:15:30.000, so the deadline tests compare whole seconds.
            myDate = DateTime.ParseExact(oDate.ToString(format, cultureInfo), format, cultureInfo);

            #region variables estaticas de fechas de jornadas validacion


            // ParseExact throws FormatException when a Settings string does not match the pattern.
            // That exception leaves the constructor uncaught, so the page cannot be created at
            // all.
            dateJor1 = DateTime.ParseExact(Settings.fechaJornada1, format, cultureInfo);
            dateJor1FQ = DateTime.ParseExact(Settings.fechaJornada1FQ, format, cultureInfo);
            dateJor1R = DateTime.ParseExact(Settings.fechaJornada1R, format, cultureInfo);

            dateJor2 = DateTime.ParseExact(Settings.fechaJornada2, format, cultureInfo);
            dateJor2FQ = DateTime.ParseExact(Settings.fechaJornada2FQ, format, cultureInfo);
            dateJor2R = DateTime.ParseExact(Settings.fechaJornada2R, format, cultureInfo);

            dateJor3 = DateTime.ParseExact(Settings.fechaJornada3, format, cultureInfo);
            dateJor3FQ = DateTime.ParseExact(Settings.fechaJornada3FQ, format, cultureInfo);
            dateJor3R = DateTime.ParseExact(Settings.fechaJornada3R, format, cultureInfo);

            dateJor4 = DateTime.ParseExact(Settings.fechaJornada4, format, cultureInfo);
            dateJor4FQ = DateTime.ParseExact(Settings.fechaJornada4FQ, format, cultureInfo);
            dateJor4R = DateTime.ParseExact(Settings.fechaJornada4R, format, cultureInfo);

            dateJor5 = DateTime.ParseExact(Settings.fechaJornada5, format, cultureInfo);
            dateJor5FQ = DateTime.ParseExact(Settings.fechaJornada5FQ, format, cultureInfo);
            dateJor5R = DateTime.ParseExact(Settings.fechaJornada5R, format, cultureInfo);

            dateJor6 = DateTime.ParseExact(Settings.fechaJornada6, format, cultureInfo);
            dateJor6FQ = DateTime.ParseExact(Settings.fechaJornada6FQ, format, cultureInfo);
            dateJor6R = DateTime.ParseExact(Settings.fechaJornada6R, format, cultureInfo);

            dateJor7 = DateTime.ParseExact(Settings.fechaJornada7, format, cultureInfo);
            dateJor7FQ = DateTime.ParseExact(Settings.fechaJornada7FQ, format, cultureInfo);
            dateJor7R = DateTime.ParseExact(Settings.fechaJornada7R, format, cultureInfo);

            dateJor8 = DateTime.ParseExact(Settings.fechaJornada8, format, cultureInfo);
            dateJor8FQ = DateTime.ParseExact(Settings.fechaJornada8FQ, format, cultureInfo);
            dateJor8R = DateTime.ParseExact(Settings.fechaJornada8R, format, cultureInfo);

            dateJor9 = DateTime.ParseExact(Settings.fechaJornada9, format, cultureInfo);
            dateJor9FQ = DateTime.ParseExact(Settings.fechaJornada9FQ, format, cultureInfo);
            dateJor9R = DateTime.ParseExact(Settings.fechaJornada9R, format, cultureInfo);

            dateJor10 = DateTime.ParseExact(Settings.fechaJornada10, format, cultureInfo);
            dateJor10FQ = DateTime.ParseExact(Settings.fechaJornada10FQ, format, cultureInfo);
            dateJor10R = DateTime.ParseExact(Settings.fechaJornada10R, format, cultureInfo);

            dateJor11 = DateTime.ParseExact(Settings.fechaJornada11, format, cultureInfo);
            dateJor11FQ = DateTime.ParseExact(Settings.fechaJornada11FQ, format, cultureInfo);
            dateJor11R = DateTime.ParseExact(Settings.fechaJornada11R, format, cultureInfo);

            dateJor12 = DateTime.ParseExact(Settings.fechaJornada12, format, cultureInfo);
            dateJor12FQ = DateTime.ParseExact(Settings.fechaJornada12FQ, format, cultureInfo);
            dateJor12R = DateTime.ParseExact(Settings.fechaJornada12R, format, cultureInfo);

            dateJor13 = DateTime.ParseExact(Settings.fechaJornada13, format, cultureInfo);
            dateJor13FQ = DateTime.ParseExact(Settings.fechaJornada13FQ, format, cultureInfo);
            dateJor13R = DateTime.ParseExact(Settings.fechaJornada13R, format, cultureInfo);


            dateJor14 = DateTime.ParseExact(Settings.fechaJornada14, format, cultureInfo);
            dateJor14FQ = DateTime.ParseExact(Settings.fechaJornada14FQ, format, cultureInfo);
            dateJor14R = DateTime.ParseExact(Settings.fechaJornada14R, format, cultureInfo);


            dateJor15 = DateTime.ParseExact(Settings.fechaJornada15, format, cultureInfo);
            dateJor15FQ = DateTime.ParseExact(Settings.fechaJornada15FQ, format, cultureInfo);
            dateJor15R = DateTime.ParseExact(Settings.fechaJornada15R, format, cultureInfo);


            #endregion
            #region fechas de cierre de apuesta por jornadas

            //jornada 1
            if (dateJor1FQ < myDate)
            {
                // The check runs once, at construction. A page left open past a deadline keeps
                // that button enabled until the page is created again.
                btnJ1.IsEnabled = false;
            }
              //jornada 2
            if (dateJor2FQ < myDate)
            {
                btnJ2.IsEnabled = false;
            }
              //jornada 3
            if (dateJor3FQ < myDate)
            {
                btnJ3.IsEnabled = false;
            }
              //jornada 4
            if (dateJor4FQ < myDate)
            {
                btnJ4.IsEnabled = false;
            }
              //jornada 5
            if (dateJor5FQ < myDate)
            {
                btnJ5.IsEnabled = false;
            }
            //jornada 6
            if (dateJor6FQ < myDate)
            {
                btnJ6.IsEnabled = false;
            }
              //jornada 7
            if (dateJor7FQ < myDate)
            {
                btnJ7.IsEnabled = false;
            }
              //jornada 8
            if (dateJor8FQ < myDate)
            {
                btnJ8.IsEnabled = false;
            }
              //jornada 9
            if (dateJor9FQ < myDate)
            {
                btnJ9.IsEnabled = false;
            }
              //jornada 10
            if (dateJor10FQ < myDate)
            {
                btnJ10.IsEnabled = false;
            }
            //jornada 11
            if (dateJor11FQ < myDate)
            {
                btnJ11.IsEnabled = false;
            }
              //jornada 12
            if (dateJor12FQ < myDate)
            {
                btnJ12.IsEnabled = false;
            }
              //jornada 13
            if (dateJor13FQ < myDate)
            {
                btnJ13.IsEnabled = false;
            }
              //jornada 14
            if (dateJor14FQ < myDate)
            {
                btnJ14.IsEnabled = false;
            }
              //jornada 15
            if (dateJor15FQ < myDate)
            {
                btnJ15.IsEnabled = false;
            }
            #endregion

            #endregion

        }

        #region Invitar creacion de pool
        /// <summary>
        /// Moves the user to the pools home and shows the share list. It first closes the top Rg
        /// popup with animation and this modal page. It then replaces the Detail of the app's MainPage with a new NavigationPage
        /// rooted at HomePoolsGroup, and finally pushes ListInvitesShares as a modal. None of these
        /// calls is awaited, so they start in this order without waiting for one another. The cast
        /// needs Application.Current to be App and its MainPage to be MainPage; otherwise an
        /// InvalidCastException is thrown, which BtnNext_Clicked's catch handles.
        /// </summary>
        private void homePoolsGroup()
        {

            // With true, the popup is closed with its animation.
            Navigation.PopPopupAsync(true);
            Navigation.PopModalAsync();
            // A new NavigationPage is built each time, so the pools home starts with a single page
            // in its stack.
            var navpage = new NavigationPage(new HomePoolsGroup());
            ((MainPage)((App)Xamarin.Forms.Application.Current).MainPage).Detail = navpage;
            // The share list opens as a modal above the new Detail, so it is the page the user
            // sees after the invitation is sent.
            Navigation.PushModalAsync(new ListInvitesShares());



        }
        #endregion
        /// <summary>
        /// Adds nothing to the base layout pass; the page's sizing is decided entirely by
        /// Xamarin.Forms and the XAML layout.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }
    }
}
