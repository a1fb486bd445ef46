// Another backend's version of the overview (Settings.URLServer with loadMatches.php / loadResult.php, which
// this app's web service does not have; Match lacks the fields it reads; no XAML has its views), moved out of
// PoolsGroupSeeScores.xaml.cs. Not built: this app's overview is LoadJornadasData with a file a round (PoolsGroupSeeScores.Jornada1 to .Jornada15).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class PoolsGroupSeeScores : ContentPage
    {
        private async void loadJornadas()
        {
            #region Workday 1
            // buscamos los juegos de la jornada 1
            gridJornada1.IsVisible = true;
            gridJornadas.IsVisible = false;
            gridJornada2.IsVisible = false;
            gridJornada3.IsVisible = false;
            gridJornada4.IsVisible = false;
            gridJornada5.IsVisible = false;
            gridJornada6.IsVisible = false;
            gridJornada7.IsVisible = false;
            gridJornada8.IsVisible = false;
            gridJornada9.IsVisible = false;
            gridJornada10.IsVisible = false;
            gridJornada11.IsVisible = false;
            gridJornada12.IsVisible = false;
            gridJornada13.IsVisible = false;
            gridJornada14.IsVisible = false;
            gridJornada15.IsVisible = false;
            gridJornada16.IsVisible = false;
            gridJornada17.IsVisible = false;
            gridJornada18.IsVisible = false;
            gridJornada19.IsVisible = false;
            gridJornada20.IsVisible = false;
            jornada1_1();
        }

        private async void  jornada1_1()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 1);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada1Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada1Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada1Fecha.Text = matchItem.match_date + " " + matchItem.hour;
                jornada1Url.Text = "Estadio: " + matchItem.locality;
                jornada1Url.Text = "Ciudad: " + matchItem.city;
                matchId1 = Int32.Parse(matchItem.id_match);              
            }

            jornada1_1_loadResult();
        }

        public async void jornada1_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId1 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText1.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText1.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 2
        private async void jornada2_1()
        {
            // mandamos cargar el juego
            gridJornada2.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 2);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada2Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada2Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada2Fecha.Text = matchItem.match_date + " " + matchItem.hour;


                jornada2Url.Text = "Estadio: " + matchItem.locality;
                jornada2Url.Text = "Ciudad: " + matchItem.city;
                matchId2 = Int32.Parse(matchItem.id_match);
            }

            jornada2_1_loadResult();
        }

        public async void jornada2_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId2 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText2.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText2.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 3
        private async void jornada3_1()
        {
            // mandamos cargar el juego
            gridJornada3.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 3);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada3Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada3Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada3Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada3Url.Text = "Estadio: " + matchItem.locality;
                jornada3Url.Text = "Ciudad: " + matchItem.city;
                matchId3 = Int32.Parse(matchItem.id_match);
            }

            jornada3_1_loadResult();
        }

        public async void jornada3_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId3 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText3.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText3.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 4
        private async void jornada4_1()
        {
            // mandamos cargar el juego
            gridJornada4.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 4);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada4Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada4Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada4Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada4Url.Text = "Estadio: " + matchItem.locality;
                jornada4Url.Text = "Ciudad: " + matchItem.city;
                matchId4 = Int32.Parse(matchItem.id_match);
            }

            jornada4_1_loadResult();
        }

        public async void jornada4_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId4 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();
            
            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText4.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText4.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 5
        private async void jornada5_1()
        {
            // mandamos cargar el juego
            gridJornada5.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 5);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada5Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada5Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada5Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada5Url.Text = "Estadio: " + matchItem.locality;
                jornada5Url.Text = "Ciudad: " + matchItem.city;
                matchId5 = Int32.Parse(matchItem.id_match);
            }
            jornada5_1_loadResult();
        }

        public async void jornada5_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId5 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText5.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText5.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 6
        private async void jornada6_1()
        {
            // mandamos cargar el juego
            gridJornada6.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 6);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada6Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada6Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada6Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada6Url.Text = "Estadio: " + matchItem.locality;
                jornada6Url.Text = "Ciudad: " + matchItem.city;
                matchId6 = Int32.Parse(matchItem.id_match);
            }

            jornada6_1_loadResult();
        }

        public async void jornada6_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId6 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText6.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText6.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 7
        private async void jornada7_1()
        {
            // mandamos cargar el juego
            gridJornada7.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 7);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada7Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada7Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada7Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada7Url.Text = "Estadio: " + matchItem.locality;
                jornada7Url.Text = "Ciudad: " + matchItem.city;
                matchId7 = Int32.Parse(matchItem.id_match);
            }

            jornada7_1_loadResult();
        }

        public async void jornada7_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId7 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText7.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText7.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 8
        private async void jornada8_1()
        {
            // mandamos cargar el juego
            gridJornada8.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 8);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada8Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada8Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada8Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada8Url.Text = "Estadio: " + matchItem.locality;
                jornada8Url.Text = "Ciudad: " + matchItem.city;
                matchId8 = Int32.Parse(matchItem.id_match);
            }

            jornada8_1_loadResult();
        }

        public async void jornada8_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId8 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText8.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText8.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 9
        private async void jornada9_1()
        {
            // mandamos cargar el juego
            gridJornada9.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 9);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada9Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada9Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada9Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada9Url.Text = "Estadio: " + matchItem.locality;
                jornada9Url.Text = "Ciudad: " + matchItem.city;
                matchId9 = Int32.Parse(matchItem.id_match);
            }

            jornada9_1_loadResult();
        }

        public async void jornada9_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId9 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText9.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText9.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 10
        private async void jornada10_1()
        {
            // mandamos cargar el juego
            gridJornada10.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 10);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada10Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada10Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada10Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada10Url.Text = "Estadio: " + matchItem.locality;
                jornada10Url.Text = "Ciudad: " + matchItem.city;
                matchId10 = Int32.Parse(matchItem.id_match);
            }

            jornada10_1_loadResult();
        }

        public async void jornada10_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId10 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText10.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText10.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 11
        private async void jornada11_1()
        {
            // mandamos cargar el juego
            gridJornada11.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 11);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada11Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada11Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada11Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada11Url.Text = "Estadio: " + matchItem.locality;
                jornada11Url.Text = "Ciudad: " + matchItem.city;
                matchId11 = Int32.Parse(matchItem.id_match);
            }

            jornada11_1_loadResult();
        }

        public async void jornada11_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId11 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText11.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText11.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 12
        private async void jornada12_1()
        {
            // mandamos cargar el juego
            gridJornada12.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 12);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada12Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada12Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada12Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada12Url.Text = "Estadio: " + matchItem.locality;
                jornada12Url.Text = "Ciudad: " + matchItem.city;
                matchId12 = Int32.Parse(matchItem.id_match);
            }

            jornada12_1_loadResult();
        }

        public async void jornada12_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId12 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText12.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText12.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 13
        private async void jornada13_1()
        {
            // mandamos cargar el juego
            gridJornada13.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 13);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada13Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada13Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada13Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada13Url.Text = "Estadio: " + matchItem.locality;
                jornada13Url.Text = "Ciudad: " + matchItem.city;
                matchId13 = Int32.Parse(matchItem.id_match);
            }

            jornada13_1_loadResult();
        }

        public async void jornada13_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId13 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();
            
            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText13.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText13.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 14
        private async void jornada14_1()
        {
            // mandamos cargar el juego
            gridJornada14.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 14);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada14Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada14Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada14Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada14Url.Text = "Estadio: " + matchItem.locality;
                jornada14Url.Text = "Ciudad: " + matchItem.city;
                matchId14 = Int32.Parse(matchItem.id_match);
            }

            jornada14_1_loadResult();
        }

        public async void jornada14_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId14 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText14.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText14.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 15
        private async void jornada15_1()
        {
            // mandamos cargar el juego
            gridJornada15.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 15);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada15Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada15Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada15Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada15Url.Text = "Estadio: " + matchItem.locality;
                jornada15Url.Text = "Ciudad: " + matchItem.city;
                matchId15 = Int32.Parse(matchItem.id_match);
            }

            jornada15_1_loadResult();
        }

        public async void jornada15_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId15 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText15.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText15.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 16
        private async void jornada16_1()
        {
            // mandamos cargar el juego
            gridJornada16.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 16);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada16Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada16Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada16Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada16Url.Text = "Estadio: " + matchItem.locality;
                jornada16Url.Text = "Ciudad: " + matchItem.city;
                matchId16 = Int32.Parse(matchItem.id_match);
            }

            jornada16_1_loadResult();
        }

        public async void jornada16_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId16 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText16.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText16.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 17
        private async void jornada17_1()
        {
            // mandamos cargar el juego
            gridJornada17.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 17);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada17Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada17Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada17Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada17Url.Text = "Estadio: " + matchItem.locality;
                jornada17Url.Text = "Ciudad: " + matchItem.city;
                matchId17 = Int32.Parse(matchItem.id_match);
            }

            jornada17_1_loadResult();
        }

        public async void jornada17_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId17 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText17.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText17.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 18
        private async void jornada18_1()
        {
            // mandamos cargar el juego
            gridJornada18.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 18);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada18Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada18Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada18Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada18Url.Text = "Estadio: " + matchItem.locality;
                jornada18Url.Text = "Ciudad: " + matchItem.city;
                matchId18 = Int32.Parse(matchItem.id_match);
            }

            jornada18_1_loadResult();
        }

        public async void jornada18_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId18 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText18.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText18.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 19
        private async void jornada19_1()
        {
            // mandamos cargar el juego
            gridJornada19.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 19);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada19Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada19Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada19Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada19Url.Text = "Estadio: " + matchItem.locality;
                jornada19Url.Text = "Ciudad: " + matchItem.city;
                matchId19 = Int32.Parse(matchItem.id_match);
            }

            jornada19_1_loadResult();
        }

        public async void jornada19_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId19 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText19.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText19.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion

        #region Workday 20
        private async void jornada20_1()
        {
            // mandamos cargar el juego
            gridJornada20.IsVisible = true;
            HttpResponseMessage response = await clientLoadMatches.GetAsync(Settings.URLServer + "loadMatches.php?id=" + 20);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los belores correspondientes
                Match matchItem = match.First();
                jornada20Equipo1.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.local.ToLower());
                jornada20Equipo2.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(matchItem.visitor.ToLower());
                jornada20Fecha.Text = matchItem.match_date + " " + matchItem.hour;

                jornada20Url.Text = "Estadio: " + matchItem.locality;
                jornada20Url.Text = "Ciudad: " + matchItem.city;
                matchId20 = Int32.Parse(matchItem.id_match);
            }

            jornada20_1_loadResult();
        }

        public async void jornada20_1_loadResult()
        {
            // mandamos cargar el juego
            HttpResponseMessage response = await clientLoadResult.GetAsync(Settings.URLServer + "loadResult.php?id_room=" + room + "&id_match="
                + matchId20 + "&id_group=" + pool1 + "&idu=" + idUsuario_invitado);

            //asiganmos la respuesta a un string
            string json = await response.Content.ReadAsStringAsync();

            // comprobamos que el json no este vacio
            if (!string.IsNullOrEmpty(json))
            {
                // desserializamos el json y lo convertimos a obejto
                var match = JsonConvert.DeserializeObject<List<Match>>(json);

                // asignamos a cada variable los valores correspondientes
                Match matchItem = match.First();
                if (!matchItem.local_score.Equals("-1"))
                {
                    phText20.Text = matchItem.local_score;
                }

                if (!matchItem.visitor_score.Equals("-1"))
                {
                    paText20.Text = matchItem.visitor_score;
                }
            }
        }
        #endregion
    }
}
