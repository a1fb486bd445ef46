/*
 * Sets up a page keyed to a room id and two user ids. The constructor stores those ids, reads the
 * saved name and email from application properties and creates five HTTP clients with capped
 * response buffers. After that setup it calls LoadJornadasData. The back button pops the top page
 * of the modal stack. The class also holds fifteen groups of identically shaped flag and selection
 * fields. OnSizeAllocated chooses a background image file for the current screen size on every
 * layout pass.
 */
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Models;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PoolsGroupSeeScores : ContentPage
    {
        /// <summary>
        /// Each of the five clients is its own instance with the same buffer cap, all created once
        /// in the constructor and kept for the page's lifetime.
        /// </summary>
        private HttpClient clientLoadPools;
        private HttpClient clientLoadMatches;
        private HttpClient clientexistPoolsInvitado;
        private HttpClient clientLoadPoolsExist;
        private HttpClient clientLoadResult;
        /// <summary>
        /// The room id and the two user ids are copied from the constructor arguments and never
        /// changed in the code shown here.
        /// </summary>
        private int room;
        private int idUsuario_crear;
        private int idUsuario_invitado;
        /// <summary>
        /// Stored as object because the application properties dictionary holds values of type
        /// object, so a cast is needed wherever a string is expected.
        /// </summary>
        private object email;
        private object name;
        private LoadJornadasMatches loadJornadasMatches;
        private LoadJornadasStatus loadJornadasStatus;
        /// <summary>
        /// Each suffix J1 to J15 marks one group. A group has 27 flags in three families prefixed
        /// blL, blE and blV, each covering P1 to P9, and every later line repeats that shape for
        /// the next suffix.
        /// </summary>
        bool blLP1J1, blLP2J1, blLP3J1, blLP4J1, blLP5J1, blLP6J1, blLP7J1, blLP8J1, blLP9J1, blEP1J1, blEP2J1, blEP3J1, blEP4J1, blEP5J1, blEP6J1, blEP7J1, blEP8J1, blEP9J1, blVP1J1, blVP2J1, blVP3J1, blVP4J1, blVP5J1, blVP6J1, blVP7J1, blVP8J1, blVP9J1;
        /// <summary>
        /// Each group has nine selection strings, P1 to P9, that pair with the same-numbered flags
        /// in the group's three bool families.
        /// </summary>
        string selectionP1J1, selectionP2J1, selectionP3J1, selectionP4J1, selectionP5J1, selectionP6J1, selectionP7J1, selectionP8J1, selectionP9J1;
        bool blLP1J2, blLP2J2, blLP3J2, blLP4J2, blLP5J2, blLP6J2, blLP7J2, blLP8J2, blLP9J2, blEP1J2, blEP2J2, blEP3J2, blEP4J2, blEP5J2, blEP6J2, blEP7J2, blEP8J2, blEP9J2, blVP1J2, blVP2J2, blVP3J2, blVP4J2, blVP5J2, blVP6J2, blVP7J2, blVP8J2, blVP9J2;
        string selectionP1J2, selectionP2J2, selectionP3J2, selectionP4J2, selectionP5J2, selectionP6J2, selectionP7J2, selectionP8J2, selectionP9J2;
        bool blLP1J3, blLP2J3, blLP3J3, blLP4J3, blLP5J3, blLP6J3, blLP7J3, blLP8J3, blLP9J3, blEP1J3, blEP2J3, blEP3J3, blEP4J3, blEP5J3, blEP6J3, blEP7J3, blEP8J3, blEP9J3, blVP1J3, blVP2J3, blVP3J3, blVP4J3, blVP5J3, blVP6J3, blVP7J3, blVP8J3, blVP9J3;
        string selectionP1J3, selectionP2J3, selectionP3J3, selectionP4J3, selectionP5J3, selectionP6J3, selectionP7J3, selectionP8J3, selectionP9J3;
        bool blLP1J4, blLP2J4, blLP3J4, blLP4J4, blLP5J4, blLP6J4, blLP7J4, blLP8J4, blLP9J4, blEP1J4, blEP2J4, blEP3J4, blEP4J4, blEP5J4, blEP6J4, blEP7J4, blEP8J4, blEP9J4, blVP1J4, blVP2J4, blVP3J4, blVP4J4, blVP5J4, blVP6J4, blVP7J4, blVP8J4, blVP9J4;
        string selectionP1J4, selectionP2J4, selectionP3J4, selectionP4J4, selectionP5J4, selectionP6J4, selectionP7J4, selectionP8J4, selectionP9J4;
        bool blLP1J5, blLP2J5, blLP3J5, blLP4J5, blLP5J5, blLP6J5, blLP7J5, blLP8J5, blLP9J5, blEP1J5, blEP2J5, blEP3J5, blEP4J5, blEP5J5, blEP6J5, blEP7J5, blEP8J5, blEP9J5, blVP1J5, blVP2J5, blVP3J5, blVP4J5, blVP5J5, blVP6J5, blVP7J5, blVP8J5, blVP9J5;
        string selectionP1J5, selectionP2J5, selectionP3J5, selectionP4J5, selectionP5J5, selectionP6J5, selectionP7J5, selectionP8J5, selectionP9J5;
        bool blLP1J6, blLP2J6, blLP3J6, blLP4J6, blLP5J6, blLP6J6, blLP7J6, blLP8J6, blLP9J6, blEP1J6, blEP2J6, blEP3J6, blEP4J6, blEP5J6, blEP6J6, blEP7J6, blEP8J6, blEP9J6, blVP1J6, blVP2J6, blVP3J6, blVP4J6, blVP5J6, blVP6J6, blVP7J6, blVP8J6, blVP9J6;
        string selectionP1J6, selectionP2J6, selectionP3J6, selectionP4J6, selectionP5J6, selectionP6J6, selectionP7J6, selectionP8J6, selectionP9J6;
        bool blLP1J7, blLP2J7, blLP3J7, blLP4J7, blLP5J7, blLP6J7, blLP7J7, blLP8J7, blLP9J7, blEP1J7, blEP2J7, blEP3J7, blEP4J7, blEP5J7, blEP6J7, blEP7J7, blEP8J7, blEP9J7, blVP1J7, blVP2J7, blVP3J7, blVP4J7, blVP5J7, blVP6J7, blVP7J7, blVP8J7, blVP9J7;
        string selectionP1J7, selectionP2J7, selectionP3J7, selectionP4J7, selectionP5J7, selectionP6J7, selectionP7J7, selectionP8J7, selectionP9J7;
        bool blLP1J8, blLP2J8, blLP3J8, blLP4J8, blLP5J8, blLP6J8, blLP7J8, blLP8J8, blLP9J8, blEP1J8, blEP2J8, blEP3J8, blEP4J8, blEP5J8, blEP6J8, blEP7J8, blEP8J8, blEP9J8, blVP1J8, blVP2J8, blVP3J8, blVP4J8, blVP5J8, blVP6J8, blVP7J8, blVP8J8, blVP9J8;
        string selectionP1J8, selectionP2J8, selectionP3J8, selectionP4J8, selectionP5J8, selectionP6J8, selectionP7J8, selectionP8J8, selectionP9J8;
        bool blLP1J9, blLP2J9, blLP3J9, blLP4J9, blLP5J9, blLP6J9, blLP7J9, blLP8J9, blLP9J9, blEP1J9, blEP2J9, blEP3J9, blEP4J9, blEP5J9, blEP6J9, blEP7J9, blEP8J9, blEP9J9, blVP1J9, blVP2J9, blVP3J9, blVP4J9, blVP5J9, blVP6J9, blVP7J9, blVP8J9, blVP9J9;
        string selectionP1J9, selectionP2J9, selectionP3J9, selectionP4J9, selectionP5J9, selectionP6J9, selectionP7J9, selectionP8J9, selectionP9J9;
        bool blLP1J10, blLP2J10, blLP3J10, blLP4J10, blLP5J10, blLP6J10, blLP7J10, blLP8J10, blLP9J10, blEP1J10, blEP2J10, blEP3J10, blEP4J10, blEP5J10, blEP6J10, blEP7J10, blEP8J10, blEP9J10, blVP1J10, blVP2J10, blVP3J10, blVP4J10, blVP5J10, blVP6J10, blVP7J10, blVP8J10, blVP9J10;
        string selectionP1J10, selectionP2J10, selectionP3J10, selectionP4J10, selectionP5J10, selectionP6J10, selectionP7J10, selectionP8J10, selectionP9J10;
        bool blLP1J11, blLP2J11, blLP3J11, blLP4J11, blLP5J11, blLP6J11, blLP7J11, blLP8J11, blLP9J11, blEP1J11, blEP2J11, blEP3J11, blEP4J11, blEP5J11, blEP6J11, blEP7J11, blEP8J11, blEP9J11, blVP1J11, blVP2J11, blVP3J11, blVP4J11, blVP5J11, blVP6J11, blVP7J11, blVP8J11, blVP9J11;
        string selectionP1J11, selectionP2J11, selectionP3J11, selectionP4J11, selectionP5J11, selectionP6J11, selectionP7J11, selectionP8J11, selectionP9J11;
        bool blLP1J12, blLP2J12, blLP3J12, blLP4J12, blLP5J12, blLP6J12, blLP7J12, blLP8J12, blLP9J12, blEP1J12, blEP2J12, blEP3J12, blEP4J12, blEP5J12, blEP6J12, blEP7J12, blEP8J12, blEP9J12, blVP1J12, blVP2J12, blVP3J12, blVP4J12, blVP5J12, blVP6J12, blVP7J12, blVP8J12, blVP9J12;
        string selectionP1J12, selectionP2J12, selectionP3J12, selectionP4J12, selectionP5J12, selectionP6J12, selectionP7J12, selectionP8J12, selectionP9J12;
        bool blLP1J13, blLP2J13, blLP3J13, blLP4J13, blLP5J13, blLP6J13, blLP7J13, blLP8J13, blLP9J13, blEP1J13, blEP2J13, blEP3J13, blEP4J13, blEP5J13, blEP6J13, blEP7J13, blEP8J13, blEP9J13, blVP1J13, blVP2J13, blVP3J13, blVP4J13, blVP5J13, blVP6J13, blVP7J13, blVP8J13, blVP9J13;
        string selectionP1J13, selectionP2J13, selectionP3J13, selectionP4J13, selectionP5J13, selectionP6J13, selectionP7J13, selectionP8J13, selectionP9J13;
        bool blLP1J14, blLP2J14, blLP3J14, blLP4J14, blLP5J14, blLP6J14, blLP7J14, blLP8J14, blLP9J14, blEP1J14, blEP2J14, blEP3J14, blEP4J14, blEP5J14, blEP6J14, blEP7J14, blEP8J14, blEP9J14, blVP1J14, blVP2J14, blVP3J14, blVP4J14, blVP5J14, blVP6J14, blVP7J14, blVP8J14, blVP9J14;
        string selectionP1J14, selectionP2J14, selectionP3J14, selectionP4J14, selectionP5J14, selectionP6J14, selectionP7J14, selectionP8J14, selectionP9J14;
        bool blLP1J15, blLP2J15, blLP3J15, blLP4J15, blLP5J15, blLP6J15, blLP7J15, blLP8J15, blLP9J15, blEP1J15, blEP2J15, blEP3J15, blEP4J15, blEP5J15, blEP6J15, blEP7J15, blEP8J15, blEP9J15, blVP1J15, blVP2J15, blVP3J15, blVP4J15, blVP5J15, blVP6J15, blVP7J15, blVP8J15, blVP9J15;
        string selectionP1J15, selectionP2J15, selectionP3J15, selectionP4J15, selectionP5J15, selectionP6J15, selectionP7J15, selectionP8J15, selectionP9J15;

        /// <summary>
        /// The caller supplies rm, idU_c and idU_i. Nothing here checks them, so any int, including
        /// zero or a negative value, is stored as given.
        /// </summary>
        public PoolsGroupSeeScores(int rm, int idU_c, int idU_i)
        {
            // This call must come first, because it creates btnGoBack from the XAML and the next
            // statement subscribes to that button's Clicked event.
            InitializeComponent();

            // asigamos los eventos a los botones
            btnGoBack.Clicked += (s, e) => { Navigation.PopModalAsync(); };

            // Both keys must already be stored in Application.Current.Properties, since indexing a
            // missing key throws and would stop the page from being built.
            name = Application.Current.Properties[Settings.NOMBRE_SHARED_PREF];
            email = Application.Current.Properties[Settings.EMAIL_SHARED_PREF];

            // traemos el id de la room
            room = rm;
            // These two ids are kept separately so later loading code can tell the two users
            // apart.
            idUsuario_crear = idU_c;
            idUsuario_invitado = idU_i;

            // inicializamos el httpclient
            clientLoadPools = new HttpClient();
            // The cap is 256000 bytes. A response body larger than that, when buffered, makes the
            // request fail with an exception instead of returning partial content.
            clientLoadPools.MaxResponseContentBufferSize = 256000;

            // This client and the three after it are set up in the same way as the first, each
            // with the same cap.
            clientLoadMatches = new HttpClient();
            clientLoadMatches.MaxResponseContentBufferSize = 256000;

            clientexistPoolsInvitado = new HttpClient();
            clientexistPoolsInvitado.MaxResponseContentBufferSize = 256000;

            clientLoadPoolsExist = new HttpClient();
            clientLoadPoolsExist.MaxResponseContentBufferSize = 256000;

            clientLoadResult = new HttpClient();
            clientLoadResult.MaxResponseContentBufferSize = 256000;

            // cargamos primeramente las jornadas
            LoadJornadasData();
        }


        // este metodo nos permite ajustar el background en cualquier tamaño de pantalla
        protected override void OnSizeAllocated(double width, double height)
        {
            // The base implementation runs first so the page's normal layout handling still
            // happens. This override can run several times, for example on rotation, and sets the
            // image again each time.
            base.OnSizeAllocated(width, height);

            // Each platform branch appends a suffix to this base name, so every background file
            // name starts with it.
            string BackGroundImgName = "FondoRegister";

            // Only the action for the current platform runs. On any platform other than iOS and
            // Android the background image is left unchanged.
            Device.OnPlatform(
                iOS: () => {
                    // The checks run from widest to narrowest, so the first match wins. A width of
                    // 414 selects the 736 file whatever the height is.
                    if (width >= 414)
                    {
                        BackgroundImage = BackGroundImgName + "-736@3x.png";
                    }
                    else if (width >= 375)
                    {
                        BackgroundImage = BackGroundImgName + "-667@2x.png";
                    }
                    else if (width >= 320 && height >= 500)
                    {
                        BackgroundImage = BackGroundImgName + "-568@2x.png";
                    }
                    else if (width >= 320)
                    {
                        BackgroundImage = BackGroundImgName + "-480@2x.png";
                    }
                    else
                    {
                        // Only widths below 320 reach this branch, giving the file with no scale
                        // suffix.
                        BackgroundImage = BackGroundImgName + "-480.png";
                    }
                },
                Android: () => BackgroundImage = BackGroundImgName + ".png"
            );
        }
    }
}
