/*
 * Belongs to the ContentPage partial class that shows a group member's pool: the page's fields, its
 * constructor (which starts SendResults), and one set of methods for each knockout stage. The
 * stage entry and _loadResult methods load the member's picks and result for rounds 16 to 20
 * through KnockoutPicks and KnockoutResult; the _update methods and Puesto_0 are empty.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Com.OneSignal;
using Com.OneSignal.Abstractions;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using belvivex.Controllers;
using belvivex.Models;
using System.Net.Http;
using Plugin.Connectivity;
using Plugin.FilePicker;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Toasts.Forms.Plugin.Abstractions;
using XFPagedCarouselView;
using Xamarin.Forms;
using Acr.UserDialogs;
using Plugin.LocalNotifications;

namespace belvivex.Views
{
    public partial class PoolsGroupSee : ContentPage
    {
        int room, idUsuario_crear, idUsuario_invitado, jornada, matches;
        string dateNext;
        LoadMatches loadMatches;
        HttpClient clientLoadMatches, clientexistPoolsInvitado;
        bool blLP1, blLP2, blLP3, blLP4, blLP5, blLP6, blLP7, blLP8;
        bool blEP1, blEP2, blEP3, blEP4, blEP5, blEP6, blEP7, blEP8;
        bool blVP1, blVP2, blVP3, blVP4, blVP5, blVP6, blVP7, blVP8;
        string selectionP1, selectionP2, selectionP3, selectionP4, selectionP5, selectionP6, selectionP7, selectionP8;

        Button btnGoBack;
        ActivityIndicator loader;
        Label lbJornada, lbResult;
        StackLayout slP1, slP2, slP3, slP4, slP5, slP6, slP7, slP8;
        CircleImageNormal ivC1, ivC2, ivC3, ivC4, ivC5, ivC6, ivC7, ivC8;
        CachedImage ivL1, ivL2, ivL3, ivL4, ivL5, ivL6, ivL7, ivL8, ivV1, ivV2, ivV3, ivV4, ivV5, ivV6, ivV7, ivV8;
        AutoLabel lbL1, lbL2, lbL3, lbL4, lbL5, lbL6, lbL7, lbL8, lbV1, lbV2, lbV3, lbV4, lbV5, lbV6, lbV7, lbV8;
        Image localP1, localP2, localP3, localP4, localP5, localP6, localP7, localP8;
        Image empateP1, empateP2, empateP3, empateP4, empateP5, empateP6, empateP7, empateP8;
        Image visitanteP1, visitanteP2, visitanteP3, visitanteP4, visitanteP5, visitanteP6, visitanteP7, visitanteP8;

        public PoolsGroupSee(int rm, int idU_c, int idU_i, int jor)
        {
            InitializeComponent();

            btnGoBack.Clicked += (s, e) => { Navigation.PopModalAsync(); };

            room = rm;
            idUsuario_crear = idU_c;
            idUsuario_invitado = idU_i;
            jornada = jor;

            clientLoadMatches = new HttpClient();
            clientexistPoolsInvitado = new HttpClient();

            SendResults();
        }


        /// <summary>
        /// The private entry and _update methods can be called only inside this class, while the
        /// public _loadResult methods can also be called from other classes.
        /// </summary>
        private async void Octavos_1()
        {
            KnockoutPicks(16, 8);
        }
        private async void Octavos_1_update()
        {
        }
        public async void Octavos_1_loadResult()
        {
            KnockoutResult(16, 8);
        }

        private async void Cuartos_1()
        {
            KnockoutPicks(17, 4);
        }
        private async void Cuartos_1_update()
        {

        }
        public async void Cuartos_1_loadResult()
        {
            KnockoutResult(17, 4);
        }


        private async void Semifinales_1()
        {
            KnockoutPicks(18, 2);
        }

        private async void Semifinales_1_update()
        {

        }

        public async void Semifinales_1_loadResult()
        {
            KnockoutResult(18, 2);
        }


        private async void Puesto_0()
        {
           
        }


        private async void Puesto_1()
        {
            KnockoutPicks(19, 1);
        }

        private async void Puesto_1_update()
        {

        }

        public async void Puesto_1_loadResult()
        {
            KnockoutResult(19, 1);
        }
        private async void Final_1()
        {
            KnockoutPicks(20, 1);
        }
        private async void Final_1_update()
        {

        }
        public async void Final_1_loadResult()
        {
            KnockoutResult(20, 1);
        }




        /// <summary>The group.php request for this member's round: the invited member, the round, the room, its
        /// creator and the action key.</summary>
        FormUrlEncodedContent KnockoutForm(int idJornada, string action)
        {
            return new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("idUsuario_invitado", idUsuario_invitado.ToString()),
                new KeyValuePair<string, string>("idJornada", idJornada.ToString()),
                new KeyValuePair<string, string>("room", room.ToString()),
                new KeyValuePair<string, string>("idUsuario_crear", idUsuario_crear.ToString()),
                new KeyValuePair<string, string>(action, action)
            });
        }

        /// <summary>
        /// The member's saved picks for a knockout round, as jornadaN_1 does for rounds 1 to 15: the
        /// match id round*10+row puts Checked.png on the picked button of that row, for the round's rows.
        /// </summary>
        async void KnockoutPicks(int idJornada, int rows)
        {
            try
            {
                var resultLoadPoolsData = await clientLoadPoolsExist.PostAsync(new Uri(Settings.GROUP), KnockoutForm(idJornada, "loadPoolsInvitado"));
                var poolsLoadList = JsonConvert.DeserializeObject<LoadPools>(resultLoadPoolsData.Content.ReadAsStringAsync().Result);
                var picks = new Dictionary<string, Image[]>
                {
                    { "local", new[] { localP1, localP2, localP3, localP4, localP5, localP6, localP7, localP8 } },
                    { "empate", new[] { empateP1, empateP2, empateP3, empateP4, empateP5, empateP6, empateP7, empateP8 } },
                    { "visitante", new[] { visitanteP1, visitanteP2, visitanteP3, visitanteP4, visitanteP5, visitanteP6, visitanteP7, visitanteP8 } },
                };

                foreach (var item in poolsLoadList.quiniela)
                {
                    int row = item.idPartido - idJornada * 10;
                    if (row >= 1 && row <= rows && item.valor != null && picks.ContainsKey(item.valor))
                    {
                        picks[item.valor][row - 1].Source = ImageSource.FromFile("Checked.png");
                    }
                }
            }
            catch
            {
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// The member's result for a knockout round, as jornadaN_1_loadResult does for rounds 1 to 15:
        /// each of the round's rows green on a hit and red otherwise, and the totals in lbResult.
        /// </summary>
        async void KnockoutResult(int idJornada, int rows)
        {
            try
            {
                var resultLoadResultData = await clientLoadResult.PostAsync(new Uri(Settings.GROUP), KnockoutForm(idJornada, "loadResultInvitado"));
                var loadResult = JsonConvert.DeserializeObject<LoadResults>(resultLoadResultData.Content.ReadAsStringAsync().Result);
                CircleImageNormal[] ivC = { ivC1, ivC2, ivC3, ivC4, ivC5, ivC6, ivC7, ivC8 };

                foreach (var item in loadResult.resultado)
                {
                    string[] partidos = { item.partido1, item.partido2, item.partido3, item.partido4, item.partido5, item.partido6, item.partido7, item.partido8 };
                    for (int row = 0; row < rows; row++)
                    {
                        ivC[row].BackgroundColor = partidos[row].Equals("acierto") ? Color.Green : Color.Red;
                    }

                    lbResult.Text = "Resultado \n Aciertos: " + item.acierto + "\n Fallos: " + item.noacierto + "\n Puntos: " + item.puntos;
                }
            }
            catch
            {
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
            }
        }

        /// <summary>
        /// Xamarin.Forms calls this each time the page's size changes, for example on rotation.
        /// Calling the base method keeps the normal layout handling, and nothing else is done here.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            
        }


    }

}
