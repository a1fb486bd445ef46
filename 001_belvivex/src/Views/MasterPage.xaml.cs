/*
 * Builds the flyout menu list: the constructor derives the same jornada value as the detail shell
 * from the Settings dates, then starts loadMenuItems, which asks the quiniela endpoint whether the
 * stored email has a quiniela for that jornada. The reply picks which page type the "Tu quiniela"
 * entry targets, and the five entries are bound to listView only after that request succeeds. Each
 * item carries a TargetType, and the ListView property lets code outside this page reach the list.
 */
using belvivex.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class MasterPage : ContentPage
    {
        /// <summary>
        /// Exposes the XAML-named listView, whose ItemsSource loadMenuItems sets once the entries
        /// are built.
        /// </summary>
        public ListView ListView { 
            get { return listView; } 
        }

        /// <summary>
        /// Created inside the constructor's try, before any date parsing.
        /// </summary>
        HttpClient clientQuiniela;
        /// <summary>
        /// Filled only by loadMenuItems; it is created before that call so the Add calls have a
        /// list to use.
        /// </summary>
        List<MasterPageItem> masterPageItems;
        /// <summary>
        /// Set in the constructor to "1" through "20", or left null if no Settings date has passed;
        /// sent as idJornada.
        /// </summary>
        string jornada;
        /// <summary>
        /// Defaults to "0", so a reply other than "0" or "1" leaves the menu pointing at
        /// FirstTimePools.
        /// </summary>
        string existeQuiniela = "0";




        public MasterPage()
        {
            InitializeComponent();

           

            try
            {

                clientQuiniela = new HttpClient();
                // A response larger than 256000 bytes makes PostAsync throw, which loadMenuItems
                // catches.
                clientQuiniela.MaxResponseContentBufferSize = 256000;

                string inputPattern = "HH:mm:ss MM/dd/yyyy";
                var provider = new System.Globalization.CultureInfo("es-MX");

                DateTime localDate = DateTime.Now;

                // Round-tripping the current time through the same pattern strips milliseconds, so
                // 09:00:00.400 compares as 09:00:00, matching the whole-second Settings strings.
                var sd = localDate.ToString(inputPattern, provider);

                var currentDateTime = DateTime.ParseExact(sd, inputPattern,
                                                   provider);

                // A Settings string that does not match the pattern throws here, jumps to the
                // catch and leaves jornada null.
                var date1 = DateTime.ParseExact(Settings.fechaJornada1, inputPattern,
                                                   provider);

                var date2 = DateTime.ParseExact(Settings.fechaJornada2, inputPattern,
                                                   provider);

                var date3 = DateTime.ParseExact(Settings.fechaJornada3, inputPattern,
                                                  provider);

                var date4 = DateTime.ParseExact(Settings.fechaJornada4, inputPattern,
                                                  provider);

                var date5 = DateTime.ParseExact(Settings.fechaJornada5, inputPattern,
                                                  provider);

                var date6 = DateTime.ParseExact(Settings.fechaJornada6, inputPattern,
                                                  provider);

                var date7 = DateTime.ParseExact(Settings.fechaJornada7, inputPattern,
                                               provider);

                var date8 = DateTime.ParseExact(Settings.fechaJornada8, inputPattern,
                                               provider);

                var date9 = DateTime.ParseExact(Settings.fechaJornada9, inputPattern,
                                               provider);

                var date10 = DateTime.ParseExact(Settings.fechaJornada10, inputPattern,
                                                provider);

                var date11 = DateTime.ParseExact(Settings.fechaJornada11, inputPattern,
                                               provider);

                var date12 = DateTime.ParseExact(Settings.fechaJornada12, inputPattern,
                                               provider);

                var date13 = DateTime.ParseExact(Settings.fechaJornada13, inputPattern,
                                               provider);

                var date14 = DateTime.ParseExact(Settings.fechaJornada14, inputPattern,
                                                provider);

                var date15 = DateTime.ParseExact(Settings.fechaJornada15, inputPattern,
                                               provider);

                var dateOctavos = DateTime.ParseExact(Settings.fechaOctavos, inputPattern,
                                                  provider);

                var dateCuartos = DateTime.ParseExact(Settings.fechaCuartos, inputPattern,
                                                provider);

                var dateSemifinales = DateTime.ParseExact(Settings.fechaSemifinales, inputPattern,
                                               provider);

                var datePuesto = DateTime.ParseExact(Settings.fechaPuesto, inputPattern,
                                                 provider);

                var dateFinal = DateTime.ParseExact(Settings.fechaFinal, inputPattern,
                                                   provider);

                // Later checks overwrite earlier ones, so jornada ends at the highest-numbered
                // date already past: with date12 past and date13 still ahead it is "12". The
                // strict < means a date equal to now is not yet counted.
                if (date1 < currentDateTime) {
                    jornada = "1";
                }

                if (date2 < currentDateTime)
                {
                    jornada = "2";
                }

                if (date3 < currentDateTime)
                {
                    jornada = "3";
                }

                if (date4 < currentDateTime)
                {
                    jornada = "4";
                }

                if (date5 < currentDateTime)
                {
                    jornada = "5";
                }

                if (date6 < currentDateTime)
                {
                    jornada = "6";
                }

                if (date7 < currentDateTime)
                {
                    jornada = "7";
                }

                if (date8 < currentDateTime)
                {
                    jornada = "8";
                }

                if (date9 < currentDateTime)
                {
                    jornada = "9";
                }

                if (date10 < currentDateTime)
                {
                    jornada = "10";
                }

                if (date11 < currentDateTime)
                {
                    jornada = "11";
                }

                if (date12 < currentDateTime)
                {
                    jornada = "12";
                }

                if (date13 < currentDateTime)
                {
                    jornada = "13";
                }

                if (date14 < currentDateTime)
                {
                    jornada = "14";
                }

                if (date15 < currentDateTime)
                {
                    jornada = "15";
                }

                // The five later dates extend the count to "16" through "20".
                if (dateOctavos < currentDateTime)
                {
                    jornada = "16";
                }

                if (dateCuartos < currentDateTime)
                {
                    jornada = "17";
                }

                if (dateSemifinales < currentDateTime)
                {
                    jornada = "18";
                }

                if (datePuesto < currentDateTime)
                {
                    jornada = "19";
                }

                if (dateFinal < currentDateTime)
                {
                    jornada = "20";
                }

            }
            catch
            {
                // Shown for any exception above, including a date format error; execution then
                // continues, so the menu is still built.
                DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
            }

            // Must come before loadMenuItems, which adds to this list.
            masterPageItems = new List<MasterPageItem>();

            // Being async void, it returns to the constructor at its first await, so the list view
            // stays empty until the reply arrives; jornada has to be set by this point because the
            // request sends it.
            loadMenuItems();
         
        }

        /// <summary>
        /// Queries the server, records the answer in existeQuiniela, then adds the five entries in
        /// a fixed order and binds them.
        /// </summary>
        async void loadMenuItems() {

            
            try
            {

                Uri validateQuiniela = new Uri(Settings.INDIVIDUAL_QUINIELA);

                // Same request shape as the detail shell's loadPools: stored email, jornada and
                // the fixed existeQuiniela field.
                FormUrlEncodedContent validateQuinielaData =
                                new FormUrlEncodedContent(new[]
                                {
                                    new KeyValuePair<string, string>("email",
                                                                     Application.Current.Properties[Settings.EMAIL_SHARED_PREF].ToString()),
                                    new KeyValuePair<string, string>("idJornada", jornada),
                                    new KeyValuePair<string, string>("existeQuiniela", "existeQuiniela")
                                });


                var responseQuiniela = await clientQuiniela.PostAsync(validateQuiniela,
                                                                        validateQuinielaData);


                var registerResultQuiniela = responseQuiniela.Content.ReadAsStringAsync().Result;


                // Only an exact "0" or "1" changes the field.
                if (registerResultQuiniela.Equals("0"))
                {
                    existeQuiniela = "0";
                }
                else if (registerResultQuiniela.Equals("1"))
                {
                    existeQuiniela = "1";
                }


            }
            catch
            {
                await DisplayAlert("Error", "No hay conexión, intente más tarde", "Aceptar");
                // Returning here skips every Add call, so after a failed request the menu has no
                // entries at all.
                return;
            }

            masterPageItems.Add(new MasterPageItem()
            {
                Title = "Casa",
                IconSource = "icon.png",
                TargetType = typeof(HomePages)
            });

            // A "0" points the entry at FirstTimePools and anything else at HomePoolsIndividual;
            // both keep the title "Tu quiniela".
            if (existeQuiniela.Equals("0"))
            {
                masterPageItems.Add(new MasterPageItem()
                {
                    Title = "Tu quiniela",
                    IconSource = "icon.png",
                    TargetType = typeof(FirstTimePools)
                });
            }
            else {
                masterPageItems.Add(new MasterPageItem()
                {
                    Title = "Tu quiniela",
                    IconSource = "icon.png",
                    TargetType = typeof(HomePoolsIndividual)
                });
            }


            masterPageItems.Add(new MasterPageItem()
            {
                Title = "Resultados",
                IconSource = "icon.png",
                TargetType = typeof(Results)
            });

            masterPageItems.Add(new MasterPageItem()
            {
                Title = "Calendario",
                IconSource = "icon.png",
                TargetType = typeof(Calendar)
            });

            masterPageItems.Add(new MasterPageItem()
            {
                Title = "Posiciónes",
                IconSource = "icon.png",
                TargetType = typeof(Positions)
            });


            // Adding to the list after this assignment would not update the view, since List<T>
            // raises no change notifications.
            listView.ItemsSource = masterPageItems;
            
        }

        /// <summary>
        /// Closes the flyout only when this page's Parent is a MainPage; otherwise the as cast
        /// yields null and the click does nothing.
        /// </summary>
        void btnMiQuiniela_Clicked(object sender, EventArgs e) {
            MainPage mainPage = Parent as MainPage;

            if (mainPage != null) mainPage.IsPresented = false;

        }

    }
}
