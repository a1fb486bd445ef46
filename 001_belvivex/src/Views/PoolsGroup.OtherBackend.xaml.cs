/*
 * Builds a group-pool page in code with eight match rows, each holding three tappable pick images
 * for local, draw and visitor, and sends the user's round to a REST backend. The constructor takes
 * the dynamic group response, builds the layout, resets every pick to "Unchecked.png", and makes
 * the nine lists of each row point to one list. After that, a row's state is a single list where
 * index 0 holds the draw, 1 the local and 2 the visitor image name. The 24 tap handlers keep
 * images and list in step, and a tap that sets an option clears the other two in that row.
 * Save_Clicked first runs validateUserResponse over those lists and responseGroup["Picks"], then
 * posts to an endpoint chosen from the response.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Acr.UserDialogs;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using belvivex.Controllers;
using belvivex.Models;
using belvivex.Resources;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PoolsGroup : ContentPage
	{

        /// <summary>
        /// The group response kept from the constructor. The handlers, validation and save read its
        /// "Picks" array, one entry per row at indices 0 to 7 each carrying a "Retorno", and also
        /// "GrupoId", "CodigoPool" and "EsAutomatico".
        /// </summary>
        private dynamic responseGroup;

        /// <summary>
        /// Controls assigned in InitializeComponent. btnGoBack is visible, and has an image, only
        /// when the runtime platform is iOS.
        /// </summary>
        private Button btnGoBack;
        /// <summary>
        /// The loader starts running and is hidden near the end of the constructor.
        /// </summary>
        private ActivityIndicator loader;
        /// <summary>
        /// lbResult starts as "Resultado". The constructor switches it to "Resultados" when the
        /// first pick is not "0", and Octavos_1_loadResult writes the score lines into it.
        /// </summary>
        private Label lbResult;
        /// <summary>
        /// btnDetail starts hidden with the text "Detalles ▼", and btnDetail_Clicked flips the
        /// arrow.
        /// </summary>
        private ButtonNormal btnDetail;
        /// <summary>
        /// slPools has two direct children, lbJornada and the frame holding the rows. Both the
        /// constructor and btnDetail_Clicked change the visibility of those children only.
        /// </summary>
        private StackLayout slPools;
        private Label lbJornada;
        private Button btnSave;

        /// <summary>
        /// Row containers returned by BuildPoolRow, created with IsVisible false.
        /// </summary>
        private StackLayout slP1, slP2, slP3, slP4, slP5, slP6, slP7, slP8;
        /// <summary>
        /// The 14-unit circles in column 0 of each row, which Octavos_1_loadResult paints green or
        /// red.
        /// </summary>
        private CircleImageNormal ivC1, ivC2, ivC3, ivC4, ivC5, ivC6, ivC7, ivC8;
        /// <summary>
        /// Local crests and names, built empty by BuildPoolRow. The visitor pair is at the end of
        /// the row.
        /// </summary>
        private CachedImage ivL1, ivL2, ivL3, ivL4, ivL5, ivL6, ivL7, ivL8;
        private AutoLabel lbL1, lbL2, lbL3, lbL4, lbL5, lbL6, lbL7, lbL8;
        /// <summary>
        /// The three tap targets of each row. Their Source text is also the state the handlers read
        /// back, so setting a Source changes what the next tap sees.
        /// </summary>
        private Image localP1, localP2, localP3, localP4, localP5, localP6, localP7, localP8;
        private Image empateP1, empateP2, empateP3, empateP4, empateP5, empateP6, empateP7, empateP8;
        private Image visitanteP1, visitanteP2, visitanteP3, visitanteP4, visitanteP5, visitanteP6, visitanteP7, visitanteP8;
        private AutoLabel lbV1, lbV2, lbV3, lbV4, lbV5, lbV6, lbV7, lbV8;
        private CachedImage ivV1, ivV2, ivV3, ivV4, ivV5, ivV6, ivV7, ivV8;

        /// <summary>
        /// Nine patterns for row 1, eight file names each. The handlers only read and write indices
        /// 0 (draw), 1 (local) and 2 (visitor). The constructor overwrites all of these fields
        /// after InitializeComponent and jornadaQuiniela have run.
        /// </summary>
        private List<string> pick1 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEq1 = new List<string>() { "Equal.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLv1 = new List<string>() { "Unchecked.png", "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickVv1 = new List<string>() { "Unchecked.png", "Unchecked.png", "Visitant.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLiv1 = new List<string>() { "Unchecked.png", "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqVv1 = new List<string>() { "Equal.png", "Unchecked.png", "Visitant.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqLv1 = new List<string>() { "Equal.png", "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLVv1 = new List<string>() { "Unchecked.png", "Local.png", "Visitant.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqLVv1 = new List<string>() { "Equal.png", "Local.png", "Visitant.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };

        /// <summary>
        /// Row 2's set, used by the P2 handlers and likewise replaced in the constructor.
        /// </summary>
        private List<string> pick2 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEq2 = new List<string>() { "Unchecked.png", "Equal.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLv2 = new List<string>() { "Unchecked.png", "Unchecked.png", "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickVv2 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Visitant.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLiv2 = new List<string>() { "Unchecked.png", "Unchecked.png", "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqVv2 = new List<string>() { "Unchecked.png", "Equal.png", "Unchecked.png", "Visitant.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqLv2 = new List<string>() { "Unchecked.png", "Equal.png", "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLVv2 = new List<string>() { "Unchecked.png", "Unchecked.png", "Local.png", "Visitant.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqLVv2 = new List<string>() { "Unchecked.png", "Equal.png", "Local.png", "Visitant.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };


        /// <summary>
        /// Row 3's set, used by the P3 handlers and replaced in the constructor as well.
        /// </summary>
        private List<string> pick3 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEq3 = new List<string>() { "Unchecked.png", "Unchecked.png", "Equal.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLv3 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickVv3 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Visitant.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLiv3 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqVv3 = new List<string>() { "Unchecked.png", "Unchecked.png", "Equal.png", "Unchecked.png", "Visitant.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqLv3 = new List<string>() { "Unchecked.png", "Unchecked.png", "Equal.png", "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLVv3 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png", "Visitant.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqLVv3 = new List<string>() { "Unchecked.png", "Unchecked.png", "Equal.png", "Local.png", "Visitant.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };


        private List<string> pick4 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEq4 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLv4 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickVv4 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Visitant.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLiv4 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqVv4 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Unchecked.png", "Visitant.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqLv4 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLVv4 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png", "Visitant.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqLVv4 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Local.png", "Visitant.png", "Unchecked.png", "Unchecked.png" };

        private List<string> pick5 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEq5 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLv5 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickVv5 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Visitant.png", "Unchecked.png" };
        private List<string> pickLiv5 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqVv5 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Unchecked.png", "Visitant.png", "Unchecked.png" };
        private List<string> pickEqLv5 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Local.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLVv5 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png", "Visitant.png", "Unchecked.png" };
        private List<string> pickEqLVv5 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Local.png", "Visitant.png", "Unchecked.png" };


        private List<string> pick6 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEq6 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLv6 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png", "Unchecked.png" };
        private List<string> pickVv6 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Visitant.png" };
        private List<string> pickLiv6 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png", "Unchecked.png" };
        private List<string> pickEqVv6 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Unchecked.png", "Visitant.png" };
        private List<string> pickEqLv6 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Local.png", "Unchecked.png" };
        private List<string> pickLVv6 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png", "Visitant.png" };
        private List<string> pickEqLVv6 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Local.png", "Visitant.png" };

        private List<string> pick7 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEq7 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Unchecked.png" };
        private List<string> pickLv7 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png" };
        private List<string> pickVv7 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLiv7 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png" };
        private List<string> pickEqVv7 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Unchecked.png" };
        private List<string> pickEqLv7 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Local.png" };
        private List<string> pickLVv7 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Local.png" };
        private List<string> pickEqLVv7 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png", "Local.png" };

        /// <summary>
        /// Row 8's set, used by the P8 handlers. Like every other set, it ends up as one shared
        /// all-unchecked list once the constructor finishes.
        /// </summary>
        private List<string> pick8 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEq8 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png" };
        private List<string> pickLv8 = new List<string>() { "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickVv8 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickLiv8 = new List<string>() { "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqVv8 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png" };
        private List<string> pickEqLv8 = new List<string>() { "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png" };
        private List<string> pickLVv8 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        private List<string> pickEqLVv8 = new List<string>() { "Local.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Equal.png" };

        /// <summary>
        /// Builds the page and prepares its state from the group response. InitializeComponent has
        /// to run first, because every control field used after it is null until it assigns them.
        /// </summary>
        public PoolsGroup(dynamic responseGroup)
        {
            InitializeComponent();

            // The chained assignment gives all 24 pick images the unselected file, matching the
            // all-"Unchecked.png" lists set at the end of the constructor.
            localP1.Source = empateP1.Source = visitanteP1.Source = localP2.Source = empateP2.Source = visitanteP2.Source = localP3.Source = empateP3.Source = visitanteP3.Source = localP4.Source = empateP4.Source = visitanteP4.Source = localP5.Source = empateP5.Source = visitanteP5.Source = localP6.Source = empateP6.Source = visitanteP6.Source = localP7.Source = empateP7.Source = visitanteP7.Source = localP8.Source = empateP8.Source = visitanteP8.Source = "Unchecked.png";

            // Every handler, validateUserResponse and Save_Clicked reach the server data through
            // this field.
            this.responseGroup = responseGroup;

            // Picks[0] is turned into text, and anything other than "0" switches the heading to
            // "Resultados". Save_Clicked uses the same "0" test to choose between the put and post
            // endpoints. An empty Picks array throws here and the page is not created.
            if (responseGroup["Picks"][0].ToString() != "0")
                lbResult.Text = "Resultados";

            jornadaQuiniela();

            // The spinner is hidden as soon as the constructor gets here, without waiting for any
            // network call.
            loader.IsVisible = false;

            // Only lbJornada and the frame are shown here. The eight rows inside the frame keep
            // the IsVisible false that BuildPoolRow gave them.
            foreach (var item in slPools.Children)
            {
                item.IsVisible = true;
            }
            // Convert.ToBoolean accepts "True" or "False" in any letter case. Other text throws
            // FormatException, and the page is not built.
            esAutomatico = Convert.ToBoolean(responseGroup["EsAutomatico"].ToString());

            // Each chained assignment makes all nine fields of a row refer to one new list of
            // eight "Unchecked.png" entries. From then on, assigning any of them to pickN, as the
            // handlers' switches and if-chains do, keeps pickN on that same list. A write such as
            // pick1[1] = … is seen through all nine names.
            pick1 = pickEq1 = pickLv1 = pickVv1 = pickLiv1 = pickEqVv1 = pickEqLv1 = pickLVv1 = pickEqLVv1 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };

            pick2 = pickEq2 = pickLv2 = pickVv2 = pickLiv2 = pickEqVv2 = pickEqLv2 = pickLVv2 = pickEqLVv2 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };

            pick3 = pickEq3 = pickLv3 = pickVv3 = pickLiv3 = pickEqVv3 = pickEqLv3 = pickLVv3 = pickEqLVv3 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };

            pick4 = pickEq4 = pickLv4 = pickVv4 = pickLiv4 = pickEqVv4 = pickEqLv4 = pickLVv4 = pickEqLVv4 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };

            pick5 = pickEq5 = pickLv5 = pickVv5 = pickLiv5 = pickEqVv5 = pickEqLv5 = pickLVv5 = pickEqLVv5 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };

            pick6 = pickEq6 = pickLv6 = pickVv6 = pickLiv6 = pickEqVv6 = pickEqLv6 = pickLVv6 = pickEqLVv6 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };

            pick7 = pickEq7 = pickLv7 = pickVv7 = pickLiv7 = pickEqVv7 = pickEqLv7 = pickLVv7 = pickEqLVv7 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };

            pick8 = pickEq8 = pickLv8 = pickVv8 = pickLiv8 = pickEqVv8 = pickEqLv8 = pickLVv8 = pickEqLVv8 = new List<string>() { "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png", "Unchecked.png" };
        }

        /// <summary>
        /// Handler for btnSave. It validates first, then sends one POST whose URL carries the
        /// round, group, pool code, user and language, together with an authorization header and a
        /// methodName header. Success and failure are reported by pushing a popUpWarning, which
        /// gets the argument 2 on success and 1 on every failure path.
        /// </summary>
        async void Save_Clicked(object sender, EventArgs e)
        {
            if (validateUserResponse())
            {
 
                    SaveResponse save = new SaveResponse();

                    // validateUserResponse runs a second time only for this log line. It only
                    // reads state, so it returns the same value as the check above.
                    Debug.WriteLine("Respuesta = " + validateUserResponse());

                    // Endpoint choice, traced: Picks[0] as "0" with esAutomatico false gives
                    // Constants.postPicksUserGroup. "0" with esAutomatico true gives the literal
                    // "PostPicksGroupAutomatico". Any other first pick gives
                    // Constants.puttPicksUser. The round comes from Constants.idJornada, and the
                    // query values are joined as plain text.
                    var myJsonString = Content.belvivex + (!responseGroup["Picks"][0].ToString().Equals("0") ? Constants.puttPicksUser : (esAutomatico ? "PostPicksGroupAutomatico" : Constants.postPicksUserGroup)) + "?JornadaId=" + Constants.idJornada + "&GrupoId=" + responseGroup["GrupoId"] + "&CodigoPool=" + responseGroup["CodigoPool"] + "&UsuarioId=" + Settings.UsuarioId + "&language=" + SettingsLanguaje.Language;

                    Debug.WriteLine("Link SavePicksUserGroup ->" + myJsonString);

                    try
                    {
                    // The Uri is built inside the try, so a URL it cannot parse shows the
                    // connection error popup rather than crashing the handler.
                    var uri = new Uri(myJsonString);

                    HttpClient client = new HttpClient();
                    // The POST carries no content, so all of its data travels in the query string
                    // and the two headers.
                    var requestMessage = new HttpRequestMessage(HttpMethod.Post, uri);
                    string encoded = Content.tokenToguet;

                    // The Basic scheme gets the Content.tokenToguet text unchanged, with no
                    // encoding applied here.
                    requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Basic", encoded);
                    // Adds a fixed methodName header with the text SavePicksUserGroup next to the
                    // authorization.
                    requestMessage.Headers.Add("methodName", "SavePicksUserGroup");
                    var response = await client.SendAsync(requestMessage);

                    // The body is read and parsed before the status is checked. A body that is not
                    // JSON therefore throws into the catch even when the status was a success.
                    string info = await response.Content.ReadAsStringAsync();

                    dynamic result = JsonConvert.DeserializeObject(info);

                    // Any 2xx status counts as saved, and the parsed body is not consulted on this
                    // path.
                    if (response.IsSuccessStatusCode)
                    {
                        Debug.WriteLine("Entro -> SavePicksUserGroup");
                        await PopupNavigation.Instance.PushAsync(new popUpWarning(Languaje.SaveResponse, 2));
                    }
                    else
                    {
                        Debug.WriteLine("Error " + info);
                        // The failure popup appends the server's Mensaje field. If the body parsed
                        // to null or has no Mensaje, the dynamic ToString call throws, and the
                        // catch shows the plain connection error instead.
                        await PopupNavigation.Instance.PushAsync(new popUpWarning(Languaje.Connectionerror + result["Mensaje"].ToString(), 1));
                    }
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine("Error " + ex.Message);
                        // Covers an unparsable URL, network errors and the dynamic-access errors
                        // above, all with the same popup.
                        await PopupNavigation.Instance.PushAsync(new popUpWarning(Languaje.Connectionerror, 1));
                    }

            }
            else
            {
                Debug.WriteLine("Error");
                // Reached when validation fails; no request is sent.
                await PopupNavigation.Instance.PushAsync(new popUpWarning(Languaje.NoFinishReply, 1));

            }
        }

        /// <summary>
        /// Returns true only when the loop passes exactly eight entries of responseGroup["Picks"]
        /// without stopping. An entry passes if its Retorno is "L", "E" or "V", or if the user's
        /// list for that row holds any entry other than "Unchecked.png". Example: with eight
        /// entries, if the third has a null Retorno and pick3 is still all unchecked, the loop
        /// breaks with cont 2 and the result is false. Seven passing entries also give false.
        /// </summary>
        private bool validateUserResponse()
        {
            // The required number of rows, compared with the number of entries passed.
            int count = 8;
            int cont = 0;
            // The row lists are gathered by reference, so after the constructor each element is
            // the shared list of its row.
            List<List<string>> userPicks = new List<List<string>>() { pick1, pick2, pick3, pick4, pick5, pick6, pick7, pick8 };
            foreach (dynamic pick in responseGroup["Picks"])
            {
                bool complete = true;

                // Both the text "null" and a real null count as no server result, as does any
                // other value outside L, E and V.
                if (pick["Retorno"] == "null" || pick["Retorno"] == null || (pick["Retorno"] != "L" && pick["Retorno"] != "E" && pick["Retorno"] != "V")) { complete = false; }

                // A pick made by the user overrides a missing server result. The cont <
                // userPicks.Count check keeps the index within the eight rows.
                if (cont < userPicks.Count && userPicks[cont].Any(p => p != "Unchecked.png")) { complete = true; }

                // Stopping at the first incomplete entry leaves cont below eight, which makes the
                // result false.
                if (!complete) break;

                cont++;
            }

            if (count == cont)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Tap handler for row 1's local image. It toggles the image, stores the new state in slot
        /// 1 of pick1, and clears the draw and visitor images when local becomes set. Finally it
        /// copies pick1 back onto all three images, so the list and the screen agree.
        /// </summary>
        private void localP1_CheckedChanged(object sender, EventArgs e)
        {
            // In automatic mode, a tap on the option the server already returned for this match is
            // ignored entirely; here that is Retorno "L" in Picks index 0.
            if (esAutomatico && responseGroup["Picks"][0]["Retorno"] == "L")
                return;

            // The part of the Source's text after its first 11 characters is compared with the
            // bare file name. Only "Unchecked.png" and "Local.png" toggle, and any other image is
            // left as it is.
            if (localP1.Source.ToString().Substring(11) == "Unchecked.png")
            {
                localP1.Source = "Local.png";
            }

            else if (localP1.Source.ToString().Substring(11) == "Local.png")
            {
                localP1.Source = "Unchecked.png";
            }

            // Slot 1 holds the local state. Because the list is shared, this write is visible
            // through all nine row-1 fields.
            pick1[1] = localP1.Source.ToString().Substring(11);

            // This block runs only when the tap has just cleared local.
            if (localP1.Source.ToString().Substring(11) == "Unchecked.png")
            {
                // Scores for the switch: local1 is 1 when slot 0 is "Equal.png" or
                // "Unchecked.png", 2 for "Local.png", and otherwise 0.
                var local1 = 0;
                if ((pick1[0] == "Equal.png") || (pick1[0] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick1[0] == "Local.png") || (pick1[0] == "Local.png"))
                    local1 = 2;

                // visitant1 reads slot 2, the visitor: 3 for "Equal.png" or "Unchecked.png", 5 for
                // "Visitant.png", otherwise 0.
                var visitant1 = 0;
                if ((pick1[2] == "Equal.png") || (pick1[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick1[2] == "Visitant.png") || (pick1[2] == "Visitant.png"))
                    visitant1 = 5;

                // Worked case: draw and visitor both unchecked give 1 + 3 = 4, which keeps pick1.
                // Draw unchecked with visitor set gives 1 + 5 = 6 and selects pickLv1. Because the
                // lists are shared, every case leaves pick1 on the same list.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick1 = pickEq1;
                        break;
                    case 1:
                        pick1 = pick1;
                        break;
                    case 2:
                        pick1 = pickEq1;
                        break;
                    case 3:
                        pick1 = pickVv1;
                        break;
                    case 4:
                        pick1 = pick1;
                        break;
                    case 5:
                        pick1 = pickEq1;
                        break;
                    case 6:
                        pick1 = pickLv1;
                        break;
                    case 7:
                        pick1 = pick1;
                        break;
                    case 8:
                        pick1 = pickLv1;
                        break;

                }

                // The images are redrawn from the list, so the clearing branch ends with the
                // screen matching pick1.
                localP1.Source = pick1[1];
                empateP1.Source = pick1[0];
                visitanteP1.Source = pick1[2];

            }

            // Once local is set, a marked draw is cleared so that only one outcome stays marked in
            // the row.
            if (localP1.Source.ToString().Substring(11) == "Local.png" && empateP1.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP1.Source = "Unchecked.png";
            }

            // The same rule applies to the visitor mark.
            if (localP1.Source.ToString().Substring(11) == "Local.png" && visitanteP1.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP1.Source = "Unchecked.png";
            }

            // The results of that clearing are copied into slots 0 and 2 before the final list is
            // chosen.
            pick1[0] = empateP1.Source.ToString().Substring(11);
            pick1[2] = visitanteP1.Source.ToString().Substring(11);

            // The pattern is chosen from the draw and visitor slots. After a tap that set local,
            // both are unchecked and pickLiv1 is chosen, which after the constructor is pick1's
            // own list.
            if ((pick1[0] == "Equal.png") && (pick1[2] == "Unchecked.png"))
                pick1 = pickEqLv1;
            else if ((pick1[0] == "Unchecked.png") && (pick1[2] == "Unchecked.png"))
                pick1 = pickLiv1;
            else if ((pick1[0] == "Unchecked.png") && (pick1[2] == "Visitant.png"))
                pick1 = pickLVv1;
            else if ((pick1[0] == "Equal.png") && (pick1[2] == "Visitant.png"))
                pick1 = pickEqLVv1;

            // Final sync from list to images. The local image shows slot 1, which still holds
            // "Local.png" after a tap that set it.
            localP1.Source = pick1[1];
            empateP1.Source = pick1[0];
            visitanteP1.Source = pick1[2];

        }

        /// <summary>
        /// Tap handler for row 1's draw image. It follows localP1_CheckedChanged with slots 0 and 1
        /// swapped: slot 0 is toggled, and the local and visitor images are cleared when the draw
        /// becomes set.
        /// </summary>
        private void empateP1_CheckedChanged(object sender, EventArgs e)
        {
            // Blocked in automatic mode when row 1's Retorno is "E".
            if (esAutomatico && responseGroup["Picks"][0]["Retorno"] == "E")
                return;

            // Toggles between "Unchecked.png" and "Equal.png", read from the Source text after its
            // first 11 characters.
            if (empateP1.Source.ToString().Substring(11) == "Unchecked.png")
            {
                empateP1.Source = "Equal.png";
            }

            else if (empateP1.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP1.Source = "Unchecked.png";
            }

            // Slot 0 of the shared row-1 list records the draw state.
            pick1[0] = empateP1.Source.ToString().Substring(11);

            if (empateP1.Source.ToString().Substring(11) == "Unchecked.png")
            {
                // In this handler local1 reads slot 1, the real local state: "Local.png" scores 2,
                // while "Equal.png" or "Unchecked.png" score 1.
                var local1 = 0;
                if ((pick1[1] == "Equal.png") || (pick1[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick1[1] == "Local.png") || (pick1[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick1[2] == "Equal.png") || (pick1[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick1[2] == "Visitant.png") || (pick1[2] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local set and visitor unchecked give 2 + 3 = 5, and case 5 assigns
                // pickEq1. Local and visitor both unchecked give 4, which keeps pick1.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick1 = pickEq1;
                        break;
                    case 1:
                        pick1 = pick1;
                        break;
                    case 2:
                        pick1 = pickEq1;
                        break;
                    case 3:
                        pick1 = pickVv1;
                        break;
                    case 4:
                        pick1 = pick1;
                        break;
                    case 5:
                        pick1 = pickEq1;
                        break;
                    case 6:
                        pick1 = pickLv1;
                        break;
                    case 7:
                        pick1 = pick1;
                        break;
                    case 8:
                        pick1 = pickLv1;
                        break;

                }

                localP1.Source = pick1[1];
                empateP1.Source = pick1[0];
                visitanteP1.Source = pick1[2];

            }

            // A draw that is now set wins over a local mark in the same row.
            if (empateP1.Source.ToString().Substring(11) == "Equal.png" && localP1.Source.ToString().Substring(11) == "Local.png")
            {
                localP1.Source = "Unchecked.png";
            }

            // It also wins over a visitor mark.
            if (empateP1.Source.ToString().Substring(11) == "Equal.png" && visitanteP1.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP1.Source = "Unchecked.png";
            }

            // Both other slots are refreshed from the images after that clearing.
            pick1[1] = localP1.Source.ToString().Substring(11);
            pick1[2] = visitanteP1.Source.ToString().Substring(11);

            // After a tap that set the draw, slots 1 and 2 are unchecked and pickLiv1 is chosen.
            // The shared list still has "Equal.png" in slot 0, so the redraw keeps the draw
            // marked.
            if ((pick1[1] == "Local.png") && (pick1[2] == "Unchecked.png"))
                pick1 = pickEqLv1;
            else if ((pick1[1] == "Unchecked.png") && (pick1[2] == "Unchecked.png"))
                pick1 = pickLiv1;
            else if ((pick1[1] == "Unchecked.png") && (pick1[2] == "Visitant.png"))
                pick1 = pickLVv1;
            else if ((pick1[1] == "Local.png") && (pick1[2] == "Visitant.png"))
                pick1 = pickEqLVv1;

            localP1.Source = pick1[1];
            empateP1.Source = pick1[0];
            visitanteP1.Source = pick1[2];

        }

        /// <summary>
        /// Tap handler for row 1's visitor image. It toggles slot 2 and clears local and draw when
        /// the visitor becomes set.
        /// </summary>
        private void visitanteP1_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored when automatic and row 1's Retorno is "V".
            if (esAutomatico && responseGroup["Picks"][0]["Retorno"] == "V")
                return;

            if (visitanteP1.Source.ToString().Substring(11) == "Unchecked.png")
            {
                visitanteP1.Source = "Visitant.png";
            }

            else if (visitanteP1.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP1.Source = "Unchecked.png";
            }

            // Slot 2 holds the visitor state.
            pick1[2] = visitanteP1.Source.ToString().Substring(11);

            if (visitanteP1.Source.ToString().Substring(11) == "Unchecked.png")
            {
                // local1 comes from slot 1 here, and visitant1 below is read from slot 0, the draw
                // slot, where "Equal.png" and "Unchecked.png" score 3.
                var local1 = 0;
                if ((pick1[1] == "Equal.png") || (pick1[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick1[1] == "Local.png") || (pick1[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick1[0] == "Equal.png") || (pick1[0] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick1[0] == "Visitant.png") || (pick1[0] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local unchecked (1) and draw unchecked (3) give 4, which keeps pick1.
                // Local set (2) with draw unchecked gives 5 and selects pickEq1, which is the same
                // list after the constructor.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick1 = pickEq1;
                        break;
                    case 1:
                        pick1 = pick1;
                        break;
                    case 2:
                        pick1 = pickEq1;
                        break;
                    case 3:
                        pick1 = pickVv1;
                        break;
                    case 4:
                        pick1 = pick1;
                        break;
                    case 5:
                        pick1 = pickEq1;
                        break;
                    case 6:
                        pick1 = pickLv1;
                        break;
                    case 7:
                        pick1 = pick1;
                        break;
                    case 8:
                        pick1 = pickLv1;
                        break;

                }

                localP1.Source = pick1[1];
                empateP1.Source = pick1[0];
                visitanteP1.Source = pick1[2];

            }

            // Once the visitor is set, a marked draw is cleared.
            if (visitanteP1.Source.ToString().Substring(11) == "Visitant.png" && empateP1.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP1.Source = "Unchecked.png";
            }

            // A marked local is cleared as well.
            if (visitanteP1.Source.ToString().Substring(11) == "Visitant.png" && localP1.Source.ToString().Substring(11) == "Local.png")
            {
                localP1.Source = "Unchecked.png";
            }

            pick1[1] = localP1.Source.ToString().Substring(11);
            pick1[0] = empateP1.Source.ToString().Substring(11);

            // The pattern is chosen by local (slot 1) and draw (slot 0). Local alone picks
            // pickLVv1, neither picks pickLiv1, draw alone picks pickEqVv1, and both pick
            // pickEqLVv1.
            if ((pick1[1] == "Local.png") && (pick1[0] == "Unchecked.png"))
                pick1 = pickLVv1;
            else if ((pick1[1] == "Unchecked.png") && (pick1[0] == "Unchecked.png"))
                pick1 = pickLiv1;
            else if ((pick1[1] == "Unchecked.png") && (pick1[0] == "Equal.png"))
                pick1 = pickEqVv1;
            else if ((pick1[1] == "Local.png") && (pick1[0] == "Equal.png"))
                pick1 = pickEqLVv1;

            // The redraw shows slot 2 on the visitor image, "Visitant.png" after a tap that set
            // it.
            localP1.Source = pick1[1];
            empateP1.Source = pick1[0];
            visitanteP1.Source = pick1[2];

        }

        /// <summary>
        /// Row 2's local handler. Its steps match row 1's, but it reads responseGroup["Picks"][1]
        /// and works on pick2 and the P2 images.
        /// </summary>
        private void localP2_CheckedChanged(object sender, EventArgs e)
        {
            // Picks index 1 belongs to row 2. A local tap is dropped when automatic and that
            // Retorno is "L".
            if (esAutomatico && responseGroup["Picks"][1]["Retorno"] == "L")
                return;

            // Toggles between "Unchecked.png" and "Local.png"; any other current image leaves the
            // Source unchanged.
            if (localP2.Source.ToString().Substring(11) == "Unchecked.png")
            {
                localP2.Source = "Local.png";
            }

            else if (localP2.Source.ToString().Substring(11) == "Local.png")
            {
                localP2.Source = "Unchecked.png";
            }

            // Slot 1 of row 2's shared list takes the new local state.
            pick2[1] = localP2.Source.ToString().Substring(11);

            // Clearing branch, traced: draw unchecked (1) and visitor set (5) give 6, and case 6
            // assigns pickLv2.
            if (localP2.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick2[0] == "Equal.png") || (pick2[0] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick2[0] == "Local.png") || (pick2[0] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick2[2] == "Equal.png") || (pick2[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick2[2] == "Visitant.png") || (pick2[2] == "Visitant.png"))
                    visitant1 = 5;

                switch (local1 + visitant1)
                {
                    case 0:
                        pick2 = pickEq2;
                        break;
                    case 1:
                        pick2 = pick2;
                        break;
                    case 2:
                        pick2 = pickEq2;
                        break;
                    case 3:
                        pick2 = pickVv2;
                        break;
                    case 4:
                        pick2 = pick2;
                        break;
                    case 5:
                        pick2 = pickEq2;
                        break;
                    case 6:
                        pick2 = pickLv2;
                        break;
                    case 7:
                        pick2 = pick2;
                        break;
                    case 8:
                        pick2 = pickLv2;
                        break;

                }

                localP2.Source = pick2[1];
                empateP2.Source = pick2[0];
                visitanteP2.Source = pick2[2];

            }

            // Setting local removes a draw mark in row 2.
            if (localP2.Source.ToString().Substring(11) == "Local.png" && empateP2.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP2.Source = "Unchecked.png";
            }


            // It also removes a visitor mark.
            if (localP2.Source.ToString().Substring(11) == "Local.png" && visitanteP2.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP2.Source = "Unchecked.png";
            }

            pick2[0] = empateP2.Source.ToString().Substring(11);
            pick2[2] = visitanteP2.Source.ToString().Substring(11);

            // Example: after local was cleared with the draw still "Equal.png" and the visitor
            // unchecked, pickEqLv2 is chosen. After a tap that set local, both are unchecked and
            // pickLiv2 is chosen.
            if ((pick2[0] == "Equal.png") && (pick2[2] == "Unchecked.png"))
                pick2 = pickEqLv2;
            else if ((pick2[0] == "Unchecked.png") && (pick2[2] == "Unchecked.png"))
                pick2 = pickLiv2;
            else if ((pick2[0] == "Unchecked.png") && (pick2[2] == "Visitant.png"))
                pick2 = pickLVv2;
            else if ((pick2[0] == "Equal.png") && (pick2[2] == "Visitant.png"))
                pick2 = pickEqLVv2;

            // The three images are redrawn from pick2.
            localP2.Source = pick2[1];
            empateP2.Source = pick2[0];
            visitanteP2.Source = pick2[2];

        }

        /// <summary>
        /// Row 2's draw handler, using Picks index 1 and toggling slot 0 of pick2.
        /// </summary>
        private void empateP2_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped when automatic and row 2's Retorno is "E".
            if (esAutomatico && responseGroup["Picks"][1]["Retorno"] == "E")
                return;

            if (empateP2.Source.ToString().Substring(11) == "Unchecked.png")
            {
                empateP2.Source = "Equal.png";
            }

            else if (empateP2.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP2.Source = "Unchecked.png";
            }

            // The draw state goes into slot 0.
            pick2[0] = empateP2.Source.ToString().Substring(11);

            if (empateP2.Source.ToString().Substring(11) == "Unchecked.png")
            {
                // Example for the clearing branch: local unchecked (1) and visitor unchecked (3)
                // give 4, which keeps pick2.
                var local1 = 0;
                if ((pick2[1] == "Equal.png") || (pick2[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick2[1] == "Local.png") || (pick2[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick2[2] == "Equal.png") || (pick2[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick2[2] == "Visitant.png") || (pick2[2] == "Visitant.png"))
                    visitant1 = 5;

                switch (local1 + visitant1)
                {
                    case 0:
                        pick2 = pickEq2;
                        break;
                    case 1:
                        pick2 = pick2;
                        break;
                    case 2:
                        pick2 = pickEq2;
                        break;
                    case 3:
                        pick2 = pickVv2;
                        break;
                    case 4:
                        pick2 = pick2;
                        break;
                    case 5:
                        pick2 = pickEq2;
                        break;
                    case 6:
                        pick2 = pickLv2;
                        break;
                    case 7:
                        pick2 = pick2;
                        break;
                    case 8:
                        pick2 = pickLv2;
                        break;

                }

                localP2.Source = pick2[1];
                empateP2.Source = pick2[0];
                visitanteP2.Source = pick2[2];

            }

            // A set draw clears row 2's local mark.
            if (empateP2.Source.ToString().Substring(11) == "Equal.png" && localP2.Source.ToString().Substring(11) == "Local.png")
            {
                localP2.Source = "Unchecked.png";
            }


            // It also clears the visitor mark.
            if (empateP2.Source.ToString().Substring(11) == "Equal.png" && visitanteP2.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP2.Source = "Unchecked.png";
            }

            pick2[1] = localP2.Source.ToString().Substring(11);
            pick2[2] = visitanteP2.Source.ToString().Substring(11);

            // After the clearing, a set draw leaves slots 1 and 2 unchecked, so pickLiv2 is chosen
            // and slot 0 keeps "Equal.png".
            if ((pick2[1] == "Local.png") && (pick2[2] == "Unchecked.png"))
                pick2 = pickEqLv2;
            else if ((pick2[1] == "Unchecked.png") && (pick2[2] == "Unchecked.png"))
                pick2 = pickLiv2;
            else if ((pick2[1] == "Unchecked.png") && (pick2[2] == "Visitant.png"))
                pick2 = pickLVv2;
            else if ((pick2[1] == "Local.png") && (pick2[2] == "Visitant.png"))
                pick2 = pickEqLVv2;

            localP2.Source = pick2[1];
            empateP2.Source = pick2[0];
            visitanteP2.Source = pick2[2];

        }

        /// <summary>
        /// Row 2's visitor handler, toggling slot 2 of pick2.
        /// </summary>
        private void visitanteP2_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped when automatic and row 2's Retorno is "V".
            if (esAutomatico && responseGroup["Picks"][1]["Retorno"] == "V")
                return;

            if (visitanteP2.Source.ToString().Substring(11) == "Unchecked.png")
            {
                visitanteP2.Source = "Visitant.png";
            }

            else if (visitanteP2.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP2.Source = "Unchecked.png";
            }

            pick2[2] = visitanteP2.Source.ToString().Substring(11);

            if (visitanteP2.Source.ToString().Substring(11) == "Unchecked.png")
            {
                // local1 comes from slot 1 and visitant1 from slot 0, the draw state.
                var local1 = 0;
                if ((pick2[1] == "Equal.png") || (pick2[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick2[1] == "Local.png") || (pick2[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick2[0] == "Equal.png") || (pick2[0] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick2[0] == "Visitant.png") || (pick2[0] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local set (2) and draw unchecked (3) give 5, and case 5 assigns
                // pickEq2.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick2 = pickEq2;
                        break;
                    case 1:
                        pick2 = pick2;
                        break;
                    case 2:
                        pick2 = pickEq2;
                        break;
                    case 3:
                        pick2 = pickVv2;
                        break;
                    case 4:
                        pick2 = pick2;
                        break;
                    case 5:
                        pick2 = pickEq2;
                        break;
                    case 6:
                        pick2 = pickLv2;
                        break;
                    case 7:
                        pick2 = pick2;
                        break;
                    case 8:
                        pick2 = pickLv2;
                        break;

                }

                localP2.Source = pick2[1];
                empateP2.Source = pick2[0];
                visitanteP2.Source = pick2[2];

            }

            // A set visitor clears a draw mark.
            if (visitanteP2.Source.ToString().Substring(11) == "Visitant.png" && empateP2.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP2.Source = "Unchecked.png";
            }


            // It also clears a local mark.
            if (visitanteP2.Source.ToString().Substring(11) == "Visitant.png" && localP2.Source.ToString().Substring(11) == "Local.png")
            {
                localP2.Source = "Unchecked.png";
            }

            pick2[1] = localP2.Source.ToString().Substring(11);
            pick2[0] = empateP2.Source.ToString().Substring(11);

            // With both others cleared after a tap that set the visitor, pickLiv2 is chosen and
            // slot 2 keeps "Visitant.png".
            if ((pick2[1] == "Local.png") && (pick2[0] == "Unchecked.png"))
                pick2 = pickLVv2;
            else if ((pick2[1] == "Unchecked.png") && (pick2[0] == "Unchecked.png"))
                pick2 = pickLiv2;
            else if ((pick2[1] == "Unchecked.png") && (pick2[0] == "Equal.png"))
                pick2 = pickEqVv2;
            else if ((pick2[1] == "Local.png") && (pick2[0] == "Equal.png"))
                pick2 = pickEqLVv2;

            localP2.Source = pick2[1];
            empateP2.Source = pick2[0];
            visitanteP2.Source = pick2[2];

        }

        /// <summary>
        /// Row 3's local handler, reading Picks index 2 and working on pick3.
        /// </summary>
        private void localP3_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 3's Retorno is "L".
            if (esAutomatico && responseGroup["Picks"][2]["Retorno"] == "L")
                return;

            if (localP3.Source.ToString().Substring(11) == "Unchecked.png")
            {
                localP3.Source = "Local.png";
            }

            else if (localP3.Source.ToString().Substring(11) == "Local.png")
            {
                localP3.Source = "Unchecked.png";
            }

            // Slot 1 of pick3 records the local state.
            pick3[1] = localP3.Source.ToString().Substring(11);

            // The scores and switch below run only after local was cleared.
            if (localP3.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick3[0] == "Equal.png") || (pick3[0] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick3[0] == "Local.png") || (pick3[0] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick3[2] == "Equal.png") || (pick3[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick3[2] == "Visitant.png") || (pick3[2] == "Visitant.png"))
                    visitant1 = 5;

                // Example: draw unchecked (1) and visitor unchecked (3) give 4, which keeps pick3.
                // A visitor mark instead gives 6 and selects pickLv3.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick3 = pickEq3;
                        break;
                    case 1:
                        pick3 = pick3;
                        break;
                    case 2:
                        pick3 = pickEq3;
                        break;
                    case 3:
                        pick3 = pickVv3;
                        break;
                    case 4:
                        pick3 = pick3;
                        break;
                    case 5:
                        pick3 = pickEq3;
                        break;
                    case 6:
                        pick3 = pickLv3;
                        break;
                    case 7:
                        pick3 = pick3;
                        break;
                    case 8:
                        pick3 = pickLv3;
                        break;

                }

                localP3.Source = pick3[1];
                empateP3.Source = pick3[0];
                visitanteP3.Source = pick3[2];

            }

            // Setting local clears row 3's draw mark.
            if (localP3.Source.ToString().Substring(11) == "Local.png" && empateP3.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP3.Source = "Unchecked.png";
            }


            // It also clears the visitor mark.
            if (localP3.Source.ToString().Substring(11) == "Local.png" && visitanteP3.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP3.Source = "Unchecked.png";
            }

            pick3[0] = empateP3.Source.ToString().Substring(11);
            pick3[2] = visitanteP3.Source.ToString().Substring(11);

            // The row-3 pattern is chosen from the draw (slot 0) and visitor (slot 2) states.
            if ((pick3[0] == "Equal.png") && (pick3[2] == "Unchecked.png"))
                pick3 = pickEqLv3;
            else if ((pick3[0] == "Unchecked.png") && (pick3[2] == "Unchecked.png"))
                pick3 = pickLiv3;
            else if ((pick3[0] == "Unchecked.png") && (pick3[2] == "Visitant.png"))
                pick3 = pickLVv3;
            else if ((pick3[0] == "Equal.png") && (pick3[2] == "Visitant.png"))
                pick3 = pickEqLVv3;

            // Final sync of the P3 images from pick3.
            localP3.Source = pick3[1];
            empateP3.Source = pick3[0];
            visitanteP3.Source = pick3[2];

        }

        /// <summary>
        /// Row 3's draw handler, toggling slot 0 of pick3.
        /// </summary>
        private void empateP3_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 3's Retorno is "E".
            if (esAutomatico && responseGroup["Picks"][2]["Retorno"] == "E")
                return;

            if (empateP3.Source.ToString().Substring(11) == "Unchecked.png")
            {
                empateP3.Source = "Equal.png";
            }

            else if (empateP3.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP3.Source = "Unchecked.png";
            }

            // Slot 0 holds the draw state.
            pick3[0] = empateP3.Source.ToString().Substring(11);

            if (empateP3.Source.ToString().Substring(11) == "Unchecked.png")
            {
                // local1 scores slot 1: 2 for "Local.png", 1 for "Equal.png" or "Unchecked.png".
                var local1 = 0;
                if ((pick3[1] == "Equal.png") || (pick3[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick3[1] == "Local.png") || (pick3[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick3[2] == "Equal.png") || (pick3[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick3[2] == "Visitant.png") || (pick3[2] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local set (2) with visitor set (5) gives 7, and case 7 keeps pick3.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick3 = pickEq3;
                        break;
                    case 1:
                        pick3 = pick3;
                        break;
                    case 2:
                        pick3 = pickEq3;
                        break;
                    case 3:
                        pick3 = pickVv3;
                        break;
                    case 4:
                        pick3 = pick3;
                        break;
                    case 5:
                        pick3 = pickEq3;
                        break;
                    case 6:
                        pick3 = pickLv3;
                        break;
                    case 7:
                        pick3 = pick3;
                        break;
                    case 8:
                        pick3 = pickLv3;
                        break;

                }

                localP3.Source = pick3[1];
                empateP3.Source = pick3[0];
                visitanteP3.Source = pick3[2];

            }

            // A draw now set clears the local mark.
            if (empateP3.Source.ToString().Substring(11) == "Equal.png" && localP3.Source.ToString().Substring(11) == "Local.png")
            {
                localP3.Source = "Unchecked.png";
            }


            // A draw now set also clears the visitor mark.
            if (empateP3.Source.ToString().Substring(11) == "Equal.png" && visitanteP3.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP3.Source = "Unchecked.png";
            }

            pick3[1] = localP3.Source.ToString().Substring(11);
            pick3[2] = visitanteP3.Source.ToString().Substring(11);

            // After a tap that set the draw, the local and visitor slots are unchecked, so
            // pickLiv3 is chosen.
            if ((pick3[1] == "Local.png") && (pick3[2] == "Unchecked.png"))
                pick3 = pickEqLv3;
            else if ((pick3[1] == "Unchecked.png") && (pick3[2] == "Unchecked.png"))
                pick3 = pickLiv3;
            else if ((pick3[1] == "Unchecked.png") && (pick3[2] == "Visitant.png"))
                pick3 = pickLVv3;
            else if ((pick3[1] == "Local.png") && (pick3[2] == "Visitant.png"))
                pick3 = pickEqLVv3;

            localP3.Source = pick3[1];
            empateP3.Source = pick3[0];
            visitanteP3.Source = pick3[2];

        }

        /// <summary>
        /// Row 3's visitor handler, toggling slot 2 of pick3.
        /// </summary>
        private void visitanteP3_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 3's Retorno is "V".
            if (esAutomatico && responseGroup["Picks"][2]["Retorno"] == "V")
                return;

            if (visitanteP3.Source.ToString().Substring(11) == "Unchecked.png")
            {
                visitanteP3.Source = "Visitant.png";
            }

            else if (visitanteP3.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP3.Source = "Unchecked.png";
            }

            // Slot 2 records the visitor state.
            pick3[2] = visitanteP3.Source.ToString().Substring(11);

            if (visitanteP3.Source.ToString().Substring(11) == "Unchecked.png")
            {
                // local1 reads slot 1 and visitant1 reads slot 0, the draw.
                var local1 = 0;
                if ((pick3[1] == "Equal.png") || (pick3[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick3[1] == "Local.png") || (pick3[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick3[0] == "Equal.png") || (pick3[0] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick3[0] == "Visitant.png") || (pick3[0] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local unchecked (1) with the draw unchecked (3) gives 4, which keeps
                // pick3.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick3 = pickEq3;
                        break;
                    case 1:
                        pick3 = pick3;
                        break;
                    case 2:
                        pick3 = pickEq3;
                        break;
                    case 3:
                        pick3 = pickVv3;
                        break;
                    case 4:
                        pick3 = pick3;
                        break;
                    case 5:
                        pick3 = pickEq3;
                        break;
                    case 6:
                        pick3 = pickLv3;
                        break;
                    case 7:
                        pick3 = pick3;
                        break;
                    case 8:
                        pick3 = pickLv3;
                        break;

                }

                localP3.Source = pick3[1];
                empateP3.Source = pick3[0];
                visitanteP3.Source = pick3[2];

            }

            // A set visitor clears the draw mark.
            if (visitanteP3.Source.ToString().Substring(11) == "Visitant.png" && empateP3.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP3.Source = "Unchecked.png";
            }


            // It also clears the local mark.
            if (visitanteP3.Source.ToString().Substring(11) == "Visitant.png" && localP3.Source.ToString().Substring(11) == "Local.png")
            {
                localP3.Source = "Unchecked.png";
            }

            pick3[1] = localP3.Source.ToString().Substring(11);
            pick3[0] = empateP3.Source.ToString().Substring(11);

            // Chosen by local and draw: local alone selects pickLVv3, and both unchecked select
            // pickLiv3.
            if ((pick3[1] == "Local.png") && (pick3[0] == "Unchecked.png"))
                pick3 = pickLVv3;
            else if ((pick3[1] == "Unchecked.png") && (pick3[0] == "Unchecked.png"))
                pick3 = pickLiv3;
            else if ((pick3[1] == "Unchecked.png") && (pick3[0] == "Equal.png"))
                pick3 = pickEqVv3;
            else if ((pick3[1] == "Local.png") && (pick3[0] == "Equal.png"))
                pick3 = pickEqLVv3;

            localP3.Source = pick3[1];
            empateP3.Source = pick3[0];
            visitanteP3.Source = pick3[2];

        }

        /// <summary>
        /// Row 4's local handler, reading Picks index 3 and working on pick4.
        /// </summary>
        private void localP4_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 4's Retorno is "L".
            if (esAutomatico && responseGroup["Picks"][3]["Retorno"] == "L")
                return;

            if (localP4.Source.ToString().Substring(11) == "Unchecked.png")
            {
                localP4.Source = "Local.png";
            }

            else if (localP4.Source.ToString().Substring(11) == "Local.png")
            {
                localP4.Source = "Unchecked.png";
            }

            // Slot 1 of pick4 takes the new local state.
            pick4[1] = localP4.Source.ToString().Substring(11);

            // Clearing branch for row 4.
            if (localP4.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick4[0] == "Equal.png") || (pick4[0] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick4[0] == "Local.png") || (pick4[0] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick4[2] == "Equal.png") || (pick4[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick4[2] == "Visitant.png") || (pick4[2] == "Visitant.png"))
                    visitant1 = 5;

                // Example: draw unchecked (1) and visitor unchecked (3) give 4, which keeps pick4.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick4 = pickEq4;
                        break;
                    case 1:
                        pick4 = pick4;
                        break;
                    case 2:
                        pick4 = pickEq4;
                        break;
                    case 3:
                        pick4 = pickVv4;
                        break;
                    case 4:
                        pick4 = pick4;
                        break;
                    case 5:
                        pick4 = pickEq4;
                        break;
                    case 6:
                        pick4 = pickLv4;
                        break;
                    case 7:
                        pick4 = pick3;
                        break;
                    case 8:
                        pick4 = pickLv4;
                        break;

                }

                localP4.Source = pick4[1];
                empateP4.Source = pick4[0];
                visitanteP4.Source = pick4[2];

            }

            // Setting local clears row 4's draw mark.
            if (localP4.Source.ToString().Substring(11) == "Local.png" && empateP4.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP4.Source = "Unchecked.png";
            }

            // It also clears the visitor mark.
            if (localP4.Source.ToString().Substring(11) == "Local.png" && visitanteP4.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP4.Source = "Unchecked.png";
            }

            pick4[0] = empateP4.Source.ToString().Substring(11);
            pick4[2] = visitanteP4.Source.ToString().Substring(11);

            // The pattern is chosen from slots 0 and 2. A set local leaves both unchecked and
            // selects pickLiv4.
            if ((pick4[0] == "Equal.png") && (pick4[2] == "Unchecked.png"))
                pick4 = pickEqLv4;
            else if ((pick4[0] == "Unchecked.png") && (pick4[2] == "Unchecked.png"))
                pick4 = pickLiv4;
            else if ((pick4[0] == "Unchecked.png") && (pick4[2] == "Visitant.png"))
                pick4 = pickLVv4;
            else if ((pick4[0] == "Equal.png") && (pick4[2] == "Visitant.png"))
                pick4 = pickEqLVv4;

            // The P4 images are redrawn from whatever list pick4 now refers to.
            localP4.Source = pick4[1];
            empateP4.Source = pick4[0];
            visitanteP4.Source = pick4[2];

        }

        /// <summary>
        /// Row 4's draw handler, toggling slot 0 of pick4.
        /// </summary>
        private void empateP4_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 4's Retorno is "E".
            if (esAutomatico && responseGroup["Picks"][3]["Retorno"] == "E")
                return;

            if (empateP4.Source.ToString().Substring(11) == "Unchecked.png")
            {
                empateP4.Source = "Equal.png";
            }

            else if (empateP4.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP4.Source = "Unchecked.png";
            }

            // Slot 0 holds the draw state.
            pick4[0] = empateP4.Source.ToString().Substring(11);

            if (empateP4.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick4[1] == "Equal.png") || (pick4[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick4[1] == "Local.png") || (pick4[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick4[2] == "Equal.png") || (pick4[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick4[2] == "Visitant.png") || (pick4[2] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local set (2) and visitor unchecked (3) give 5, and case 5 assigns
                // pickEq4.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick4 = pickEq4;
                        break;
                    case 1:
                        pick4 = pick4;
                        break;
                    case 2:
                        pick4 = pickEq4;
                        break;
                    case 3:
                        pick4 = pickVv4;
                        break;
                    case 4:
                        pick4 = pick4;
                        break;
                    case 5:
                        pick4 = pickEq4;
                        break;
                    case 6:
                        pick4 = pickLv4;
                        break;
                    case 7:
                        pick4 = pick4;
                        break;
                    case 8:
                        pick4 = pickLv4;
                        break;

                }

                localP4.Source = pick4[1];
                empateP4.Source = pick4[0];
                visitanteP4.Source = pick4[2];

            }

            // A set draw clears the local mark.
            if (empateP4.Source.ToString().Substring(11) == "Equal.png" && localP4.Source.ToString().Substring(11) == "Local.png")
            {
                localP4.Source = "Unchecked.png";
            }

            // It also clears the visitor mark.
            if (empateP4.Source.ToString().Substring(11) == "Equal.png" && visitanteP4.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP4.Source = "Unchecked.png";
            }

            pick4[1] = localP4.Source.ToString().Substring(11);
            pick4[2] = visitanteP4.Source.ToString().Substring(11);

            // After the clearing, pickLiv4 is chosen and slot 0 keeps "Equal.png".
            if ((pick4[1] == "Local.png") && (pick4[2] == "Unchecked.png"))
                pick4 = pickEqLv4;
            else if ((pick4[1] == "Unchecked.png") && (pick4[2] == "Unchecked.png"))
                pick4 = pickLiv4;
            else if ((pick4[1] == "Unchecked.png") && (pick4[2] == "Visitant.png"))
                pick4 = pickLVv4;
            else if ((pick4[1] == "Local.png") && (pick4[2] == "Visitant.png"))
                pick4 = pickEqLVv4;

            localP4.Source = pick4[1];
            empateP4.Source = pick4[0];
            visitanteP4.Source = pick4[2];

        }

        /// <summary>
        /// Row 4's visitor handler, toggling slot 2 of pick4.
        /// </summary>
        private void visitanteP4_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 4's Retorno is "V".
            if (esAutomatico && responseGroup["Picks"][3]["Retorno"] == "V")
                return;

            if (visitanteP4.Source.ToString().Substring(11) == "Unchecked.png")
            {
                visitanteP4.Source = "Visitant.png";
            }

            else if (visitanteP4.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP4.Source = "Unchecked.png";
            }

            // Slot 2 holds the visitor state.
            pick4[2] = visitanteP4.Source.ToString().Substring(11);

            if (visitanteP4.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick4[1] == "Equal.png") || (pick4[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick4[1] == "Local.png") || (pick4[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick4[0] == "Equal.png") || (pick4[0] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick4[0] == "Visitant.png") || (pick4[0] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local unchecked (1) and draw unchecked (3) give 4, which keeps pick4.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick4 = pickEq4;
                        break;
                    case 1:
                        pick4 = pick4;
                        break;
                    case 2:
                        pick4 = pickEq4;
                        break;
                    case 3:
                        pick4 = pickVv4;
                        break;
                    case 4:
                        pick4 = pick4;
                        break;
                    case 5:
                        pick4 = pickEq4;
                        break;
                    case 6:
                        pick4 = pickLv4;
                        break;
                    case 7:
                        pick4 = pick4;
                        break;
                    case 8:
                        pick4 = pickLv4;
                        break;

                }

                localP4.Source = pick4[1];
                empateP4.Source = pick4[0];
                visitanteP4.Source = pick4[2];

            }

            // A set visitor clears the draw mark.
            if (visitanteP4.Source.ToString().Substring(11) == "Visitant.png" && empateP4.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP4.Source = "Unchecked.png";
            }

            // It also clears the local mark.
            if (visitanteP4.Source.ToString().Substring(11) == "Visitant.png" && localP4.Source.ToString().Substring(11) == "Local.png")
            {
                localP4.Source = "Unchecked.png";
            }

            pick4[1] = localP4.Source.ToString().Substring(11);
            pick4[0] = empateP4.Source.ToString().Substring(11);

            // Local alone selects pickLVv4, draw alone pickEqVv4, and both pickEqLVv4.
            if ((pick4[1] == "Local.png") && (pick4[0] == "Unchecked.png"))
                pick4 = pickLVv4;
            else if ((pick4[1] == "Unchecked.png") && (pick4[0] == "Unchecked.png"))
                pick4 = pickLiv4;
            else if ((pick4[1] == "Unchecked.png") && (pick4[0] == "Equal.png"))
                pick4 = pickEqVv4;
            else if ((pick4[1] == "Local.png") && (pick4[0] == "Equal.png"))
                pick4 = pickEqLVv4;

            localP4.Source = pick4[1];
            empateP4.Source = pick4[0];
            visitanteP4.Source = pick4[2];

        }

        /// <summary>
        /// Row 5's local handler, reading Picks index 4 and working on pick5.
        /// </summary>
        private void localP5_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 5's Retorno is "L".
            if (esAutomatico && responseGroup["Picks"][4]["Retorno"] == "L")
                return;

            if (localP5.Source.ToString().Substring(11) == "Unchecked.png")
            {
                localP5.Source = "Local.png";
            }

            else if (localP5.Source.ToString().Substring(11) == "Local.png")
            {
                localP5.Source = "Unchecked.png";
            }

            // Slot 1 records the local state.
            pick5[1] = localP5.Source.ToString().Substring(11);

            if (localP5.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick5[0] == "Equal.png") || (pick5[0] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick5[0] == "Local.png") || (pick5[0] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick5[2] == "Equal.png") || (pick5[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick5[2] == "Visitant.png") || (pick5[2] == "Visitant.png"))
                    visitant1 = 5;

                // Example: draw unchecked (1) and visitor set (5) give 6, and case 6 assigns
                // pickLv5.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick5 = pickEq5;
                        break;
                    case 1:
                        pick5 = pick5;
                        break;
                    case 2:
                        pick5 = pickEq5;
                        break;
                    case 3:
                        pick5 = pickVv5;
                        break;
                    case 4:
                        pick5 = pick5;
                        break;
                    case 5:
                        pick5 = pickEq5;
                        break;
                    case 6:
                        pick5 = pickLv5;
                        break;
                    case 7:
                        pick5 = pick5;
                        break;
                    case 8:
                        pick5 = pickLv5;
                        break;

                }

                localP5.Source = pick5[1];
                empateP5.Source = pick5[0];
                visitanteP5.Source = pick5[2];

            }

            // Setting local clears the draw mark in row 5.
            if (localP5.Source.ToString().Substring(11) == "Local.png" && empateP5.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP5.Source = "Unchecked.png";
            }

            // It also clears the visitor mark.
            if (localP5.Source.ToString().Substring(11) == "Local.png" && visitanteP5.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP5.Source = "Unchecked.png";
            }

            pick5[0] = empateP5.Source.ToString().Substring(11);
            pick5[2] = visitanteP5.Source.ToString().Substring(11);

            // The draw and visitor slots choose the pattern. After a tap that set local, pickLiv5
            // is chosen.
            if ((pick5[0] == "Equal.png") && (pick5[2] == "Unchecked.png"))
                pick5 = pickEqLv5;
            else if ((pick5[0] == "Unchecked.png") && (pick5[2] == "Unchecked.png"))
                pick5 = pickLiv5;
            else if ((pick5[0] == "Unchecked.png") && (pick5[2] == "Visitant.png"))
                pick5 = pickLVv5;
            else if ((pick5[0] == "Equal.png") && (pick5[2] == "Visitant.png"))
                pick5 = pickEqLVv5;

            // Redraw of the P5 images from pick5.
            localP5.Source = pick5[1];
            empateP5.Source = pick5[0];
            visitanteP5.Source = pick5[2];

        }

        /// <summary>
        /// Row 5's draw handler, toggling slot 0 of pick5.
        /// </summary>
        private void empateP5_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 5's Retorno is "E".
            if (esAutomatico && responseGroup["Picks"][4]["Retorno"] == "E")
                return;

            if (empateP5.Source.ToString().Substring(11) == "Unchecked.png")
            {
                empateP5.Source = "Equal.png";
            }

            else if (empateP5.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP5.Source = "Unchecked.png";
            }

            // Slot 0 holds the draw state.
            pick5[0] = empateP5.Source.ToString().Substring(11);

            if (empateP5.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick5[1] == "Equal.png") || (pick5[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick5[1] == "Local.png") || (pick5[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick5[2] == "Equal.png") || (pick5[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick5[2] == "Visitant.png") || (pick5[2] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local unchecked (1) and visitor set (5) give 6, and case 6 assigns
                // pickLv5.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick5 = pickEq5;
                        break;
                    case 1:
                        pick5 = pick5;
                        break;
                    case 2:
                        pick5 = pickEq5;
                        break;
                    case 3:
                        pick5 = pickVv5;
                        break;
                    case 4:
                        pick5 = pick5;
                        break;
                    case 5:
                        pick5 = pickEq5;
                        break;
                    case 6:
                        pick5 = pickLv5;
                        break;
                    case 7:
                        pick5 = pick5;
                        break;
                    case 8:
                        pick5 = pickLv5;
                        break;

                }

                localP5.Source = pick5[1];
                empateP5.Source = pick5[0];
                visitanteP5.Source = pick5[2];

            }

            // A set draw clears the local mark.
            if (empateP5.Source.ToString().Substring(11) == "Equal.png" && localP5.Source.ToString().Substring(11) == "Local.png")
            {
                localP5.Source = "Unchecked.png";
            }

            // It also clears the visitor mark.
            if (empateP5.Source.ToString().Substring(11) == "Equal.png" && visitanteP5.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP5.Source = "Unchecked.png";
            }

            pick5[1] = localP5.Source.ToString().Substring(11);
            pick5[2] = visitanteP5.Source.ToString().Substring(11);

            // Chosen by local (slot 1) and visitor (slot 2): both unchecked select pickLiv5.
            if ((pick5[1] == "Local.png") && (pick5[2] == "Unchecked.png"))
                pick5 = pickEqLv5;
            else if ((pick5[1] == "Unchecked.png") && (pick5[2] == "Unchecked.png"))
                pick5 = pickLiv5;
            else if ((pick5[1] == "Unchecked.png") && (pick5[2] == "Visitant.png"))
                pick5 = pickLVv5;
            else if ((pick5[1] == "Local.png") && (pick5[2] == "Visitant.png"))
                pick5 = pickEqLVv5;

            localP5.Source = pick5[1];
            empateP5.Source = pick5[0];
            visitanteP5.Source = pick5[2];

        }

        /// <summary>
        /// Row 5's visitor handler, toggling slot 2 of pick5.
        /// </summary>
        private void visitanteP5_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 5's Retorno is "V".
            if (esAutomatico && responseGroup["Picks"][4]["Retorno"] == "V")
                return;

            if (visitanteP5.Source.ToString().Substring(11) == "Unchecked.png")
            {
                visitanteP5.Source = "Visitant.png";
            }

            else if (visitanteP5.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP5.Source = "Unchecked.png";
            }

            // Slot 2 holds the visitor state.
            pick5[2] = visitanteP5.Source.ToString().Substring(11);

            if (visitanteP5.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick5[1] == "Equal.png") || (pick5[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick5[1] == "Local.png") || (pick5[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick5[0] == "Equal.png") || (pick5[0] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick5[0] == "Visitant.png") || (pick5[0] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local set (2) and draw unchecked (3) give 5, and case 5 assigns
                // pickEq5.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick5 = pickEq5;
                        break;
                    case 1:
                        pick5 = pick5;
                        break;
                    case 2:
                        pick5 = pickEq5;
                        break;
                    case 3:
                        pick5 = pickVv5;
                        break;
                    case 4:
                        pick5 = pick5;
                        break;
                    case 5:
                        pick5 = pickEq5;
                        break;
                    case 6:
                        pick5 = pickLv5;
                        break;
                    case 7:
                        pick5 = pick5;
                        break;
                    case 8:
                        pick5 = pickLv5;
                        break;

                }

                localP5.Source = pick5[1];
                empateP5.Source = pick5[0];
                visitanteP5.Source = pick5[2];

            }

            // A set visitor clears the draw mark.
            if (visitanteP5.Source.ToString().Substring(11) == "Visitant.png" && empateP5.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP5.Source = "Unchecked.png";
            }

            // It also clears the local mark.
            if (visitanteP5.Source.ToString().Substring(11) == "Visitant.png" && localP5.Source.ToString().Substring(11) == "Local.png")
            {
                localP5.Source = "Unchecked.png";
            }

            pick5[1] = localP5.Source.ToString().Substring(11);
            pick5[0] = empateP5.Source.ToString().Substring(11);

            // Both others unchecked select pickLiv5, which keeps "Visitant.png" in slot 2.
            if ((pick5[1] == "Local.png") && (pick5[0] == "Unchecked.png"))
                pick5 = pickLVv5;
            else if ((pick5[1] == "Unchecked.png") && (pick5[0] == "Unchecked.png"))
                pick5 = pickLiv5;
            else if ((pick5[1] == "Unchecked.png") && (pick5[0] == "Equal.png"))
                pick5 = pickEqVv5;
            else if ((pick5[1] == "Local.png") && (pick5[0] == "Equal.png"))
                pick5 = pickEqLVv5;

            localP5.Source = pick5[1];
            empateP5.Source = pick5[0];
            visitanteP5.Source = pick5[2];

        }

        /// <summary>
        /// Row 6's local handler, reading Picks index 5 and working on pick6.
        /// </summary>
        private void localP6_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 6's Retorno is "L".
            if (esAutomatico && responseGroup["Picks"][5]["Retorno"] == "L")
                return;

            if (localP6.Source.ToString().Substring(11) == "Unchecked.png")
            {
                localP6.Source = "Local.png";
            }

            else if (localP6.Source.ToString().Substring(11) == "Local.png")
            {
                localP6.Source = "Unchecked.png";
            }

            // Slot 1 of pick6 takes the new local state.
            pick6[1] = localP6.Source.ToString().Substring(11);

            if (localP6.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick6[0] == "Equal.png") || (pick6[0] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick6[0] == "Local.png") || (pick6[0] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick6[2] == "Equal.png") || (pick6[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick6[2] == "Visitant.png") || (pick6[2] == "Visitant.png"))
                    visitant1 = 5;

                // Example: draw unchecked (1) and visitor unchecked (3) give 4, which keeps pick6.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick6 = pickEq6;
                        break;
                    case 1:
                        pick6 = pick6;
                        break;
                    case 2:
                        pick6 = pickEq6;
                        break;
                    case 3:
                        pick6 = pickVv6;
                        break;
                    case 4:
                        pick6 = pick6;
                        break;
                    case 5:
                        pick6 = pickEq6;
                        break;
                    case 6:
                        pick6 = pickLv6;
                        break;
                    case 7:
                        pick6 = pick5;
                        break;
                    case 8:
                        pick6 = pickLv6;
                        break;

                }

                localP6.Source = pick6[1];
                empateP6.Source = pick6[0];
                visitanteP6.Source = pick6[2];

            }

            // Setting local clears row 6's draw mark.
            if (localP6.Source.ToString().Substring(11) == "Local.png" && empateP6.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP6.Source = "Unchecked.png";
            }

            // It also clears the visitor mark.
            if (localP6.Source.ToString().Substring(11) == "Local.png" && visitanteP6.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP6.Source = "Unchecked.png";
            }

            pick6[0] = empateP6.Source.ToString().Substring(11);
            pick6[2] = visitanteP6.Source.ToString().Substring(11);

            // After a tap that set local, slots 0 and 2 are unchecked and pickLiv6 is chosen.
            if ((pick6[0] == "Equal.png") && (pick6[2] == "Unchecked.png"))
                pick6 = pickEqLv6;
            else if ((pick6[0] == "Unchecked.png") && (pick6[2] == "Unchecked.png"))
                pick6 = pickLiv6;
            else if ((pick6[0] == "Unchecked.png") && (pick6[2] == "Visitant.png"))
                pick6 = pickLVv6;
            else if ((pick6[0] == "Equal.png") && (pick6[2] == "Visitant.png"))
                pick6 = pickEqLVv6;

            // The P6 images are redrawn from pick6.
            localP6.Source = pick6[1];
            empateP6.Source = pick6[0];
            visitanteP6.Source = pick6[2];

        }

        /// <summary>
        /// Row 6's draw handler, toggling slot 0 of pick6.
        /// </summary>
        private void empateP6_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 6's Retorno is "E".
            if (esAutomatico && responseGroup["Picks"][5]["Retorno"] == "E")
                return;

            if (empateP6.Source.ToString().Substring(11) == "Unchecked.png")
            {
                empateP6.Source = "Equal.png";
            }

            else if (empateP6.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP6.Source = "Unchecked.png";
            }

            // Slot 0 holds the draw state.
            pick6[0] = empateP6.Source.ToString().Substring(11);

            if (empateP6.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick6[1] == "Equal.png") || (pick6[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick6[1] == "Local.png") || (pick6[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick6[2] == "Equal.png") || (pick6[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick6[2] == "Visitant.png") || (pick6[2] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local set (2) and visitor unchecked (3) give 5, and case 5 assigns
                // pickEq6.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick6 = pickEq6;
                        break;
                    case 1:
                        pick6 = pick6;
                        break;
                    case 2:
                        pick6 = pickEq6;
                        break;
                    case 3:
                        pick6 = pickVv6;
                        break;
                    case 4:
                        pick6 = pick6;
                        break;
                    case 5:
                        pick6 = pickEq6;
                        break;
                    case 6:
                        pick6 = pickLv6;
                        break;
                    case 7:
                        pick6 = pick5;
                        break;
                    case 8:
                        pick6 = pickLv6;
                        break;

                }

                localP6.Source = pick6[1];
                empateP6.Source = pick6[0];
                visitanteP6.Source = pick6[2];

            }

            // A set draw clears the local mark.
            if (empateP6.Source.ToString().Substring(11) == "Equal.png" && localP6.Source.ToString().Substring(11) == "Local.png")
            {
                localP6.Source = "Unchecked.png";
            }

            // It also clears the visitor mark.
            if (empateP6.Source.ToString().Substring(11) == "Equal.png" && visitanteP6.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP6.Source = "Unchecked.png";
            }

            pick6[1] = localP6.Source.ToString().Substring(11);
            pick6[2] = visitanteP6.Source.ToString().Substring(11);

            // Local and visitor unchecked select pickLiv6, whose slot 0 keeps "Equal.png".
            if ((pick6[1] == "Local.png") && (pick6[2] == "Unchecked.png"))
                pick6 = pickEqLv6;
            else if ((pick6[1] == "Unchecked.png") && (pick6[2] == "Unchecked.png"))
                pick6 = pickLiv6;
            else if ((pick6[1] == "Unchecked.png") && (pick6[2] == "Visitant.png"))
                pick6 = pickLVv6;
            else if ((pick6[1] == "Local.png") && (pick6[2] == "Visitant.png"))
                pick6 = pickEqLVv6;

            localP6.Source = pick6[1];
            empateP6.Source = pick6[0];
            visitanteP6.Source = pick6[2];

        }

        /// <summary>
        /// Row 6's visitor handler, toggling slot 2 of pick6.
        /// </summary>
        private void visitanteP6_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 6's Retorno is "V".
            if (esAutomatico && responseGroup["Picks"][5]["Retorno"] == "V")
                return;

            if (visitanteP6.Source.ToString().Substring(11) == "Unchecked.png")
            {
                visitanteP6.Source = "Visitant.png";
            }

            else if (visitanteP6.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP6.Source = "Unchecked.png";
            }

            // Slot 2 holds the visitor state.
            pick6[2] = visitanteP6.Source.ToString().Substring(11);

            if (visitanteP6.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick6[1] == "Equal.png") || (pick6[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick6[1] == "Local.png") || (pick6[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick6[0] == "Equal.png") || (pick6[0] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick6[0] == "Visitant.png") || (pick6[0] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local unchecked (1) and draw unchecked (3) give 4, which keeps pick6.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick6 = pickEq6;
                        break;
                    case 1:
                        pick6 = pick6;
                        break;
                    case 2:
                        pick6 = pickEq6;
                        break;
                    case 3:
                        pick6 = pickVv6;
                        break;
                    case 4:
                        pick6 = pick6;
                        break;
                    case 5:
                        pick6 = pickEq6;
                        break;
                    case 6:
                        pick6 = pickLv6;
                        break;
                    case 7:
                        pick6 = pick5;
                        break;
                    case 8:
                        pick6 = pickLv6;
                        break;

                }

                localP6.Source = pick6[1];
                empateP6.Source = pick6[0];
                visitanteP6.Source = pick6[2];

            }

            // A set visitor clears the draw mark.
            if (visitanteP6.Source.ToString().Substring(11) == "Visitant.png" && empateP6.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP6.Source = "Unchecked.png";
            }

            // It also clears the local mark.
            if (visitanteP6.Source.ToString().Substring(11) == "Visitant.png" && localP6.Source.ToString().Substring(11) == "Local.png")
            {
                localP6.Source = "Unchecked.png";
            }

            pick6[1] = localP6.Source.ToString().Substring(11);
            pick6[0] = empateP6.Source.ToString().Substring(11);

            // Local alone selects pickLVv6, and both unchecked select pickLiv6.
            if ((pick6[1] == "Local.png") && (pick6[0] == "Unchecked.png"))
                pick6 = pickLVv6;
            else if ((pick6[1] == "Unchecked.png") && (pick6[0] == "Unchecked.png"))
                pick6 = pickLiv6;
            else if ((pick6[1] == "Unchecked.png") && (pick6[0] == "Equal.png"))
                pick6 = pickEqVv6;
            else if ((pick6[1] == "Local.png") && (pick6[0] == "Equal.png"))
                pick6 = pickEqLVv6;

            localP6.Source = pick6[1];
            empateP6.Source = pick6[0];
            visitanteP6.Source = pick6[2];

        }

        /// <summary>
        /// Row 7's local handler, reading Picks index 6 and working on pick7.
        /// </summary>
        private void localP7_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 7's Retorno is "L".
            if (esAutomatico && responseGroup["Picks"][6]["Retorno"] == "L")
                return;

            if (localP7.Source.ToString().Substring(11) == "Unchecked.png")
            {
                localP7.Source = "Local.png";
            }

            else if (localP7.Source.ToString().Substring(11) == "Local.png")
            {
                localP7.Source = "Unchecked.png";
            }

            // Slot 1 records the local state.
            pick7[1] = localP7.Source.ToString().Substring(11);

            if (localP7.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick7[0] == "Equal.png") || (pick7[0] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick7[0] == "Local.png") || (pick7[0] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick7[2] == "Equal.png") || (pick7[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick7[2] == "Visitant.png") || (pick7[2] == "Visitant.png"))
                    visitant1 = 5;

                // Example: draw unchecked (1) and visitor unchecked (3) give 4, which keeps pick7.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick7 = pickEq7;
                        break;
                    case 1:
                        pick7 = pick7;
                        break;
                    case 2:
                        pick7 = pickEq7;
                        break;
                    case 3:
                        pick7 = pickVv7;
                        break;
                    case 4:
                        pick7 = pick7;
                        break;
                    case 5:
                        pick7 = pickEq7;
                        break;
                    case 6:
                        pick7 = pickLv7;
                        break;
                    case 7:
                        pick7 = pick6;
                        break;
                    case 8:
                        pick7 = pickLv7;
                        break;

                }

                localP7.Source = pick7[1];
                empateP7.Source = pick7[0];
                visitanteP7.Source = pick7[2];

            }

            // Setting local clears row 7's draw mark.
            if (localP7.Source.ToString().Substring(11) == "Local.png" && empateP7.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP7.Source = "Unchecked.png";
            }

            // It also clears the visitor mark.
            if (localP7.Source.ToString().Substring(11) == "Local.png" && visitanteP7.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP7.Source = "Unchecked.png";
            }

            pick7[0] = empateP7.Source.ToString().Substring(11);
            pick7[2] = visitanteP7.Source.ToString().Substring(11);

            // After a tap that set local, pickLiv7 is chosen.
            if ((pick7[0] == "Equal.png") && (pick7[2] == "Unchecked.png"))
                pick7 = pickEqLv7;
            else if ((pick7[0] == "Unchecked.png") && (pick7[2] == "Unchecked.png"))
                pick7 = pickLiv7;
            else if ((pick7[0] == "Unchecked.png") && (pick7[2] == "Visitant.png"))
                pick7 = pickLVv7;
            else if ((pick7[0] == "Equal.png") && (pick7[2] == "Visitant.png"))
                pick7 = pickEqLVv7;

            // Redraw of the P7 images from the list pick7 now refers to.
            localP7.Source = pick7[1];
            empateP7.Source = pick7[0];
            visitanteP7.Source = pick7[2];

        }

        /// <summary>
        /// Row 7's draw handler, toggling slot 0 of pick7.
        /// </summary>
        private void empateP7_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 7's Retorno is "E".
            if (esAutomatico && responseGroup["Picks"][6]["Retorno"] == "E")
                return;

            if (empateP7.Source.ToString().Substring(11) == "Unchecked.png")
            {
                empateP7.Source = "Equal.png";
            }

            else if (empateP7.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP7.Source = "Unchecked.png";
            }

            // Slot 0 holds the draw state.
            pick7[0] = empateP7.Source.ToString().Substring(11);

            if (empateP7.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick7[1] == "Equal.png") || (pick7[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick7[1] == "Local.png") || (pick7[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick7[2] == "Equal.png") || (pick7[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick7[2] == "Visitant.png") || (pick7[2] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local set (2) and visitor unchecked (3) give 5, and case 5 assigns
                // pickEq7.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick7 = pickEq7;
                        break;
                    case 1:
                        pick7 = pick7;
                        break;
                    case 2:
                        pick7 = pickEq7;
                        break;
                    case 3:
                        pick7 = pickVv7;
                        break;
                    case 4:
                        pick7 = pick7;
                        break;
                    case 5:
                        pick7 = pickEq7;
                        break;
                    case 6:
                        pick7 = pickLv7;
                        break;
                    case 7:
                        pick7 = pick6;
                        break;
                    case 8:
                        pick7 = pickLv7;
                        break;

                }

                localP7.Source = pick7[1];
                empateP7.Source = pick7[0];
                visitanteP7.Source = pick7[2];

            }

            // A set draw clears the local mark.
            if (empateP7.Source.ToString().Substring(11) == "Equal.png" && localP7.Source.ToString().Substring(11) == "Local.png")
            {
                localP7.Source = "Unchecked.png";
            }

            // It also clears the visitor mark.
            if (empateP7.Source.ToString().Substring(11) == "Equal.png" && visitanteP7.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP7.Source = "Unchecked.png";
            }

            pick7[1] = localP7.Source.ToString().Substring(11);
            pick7[2] = visitanteP7.Source.ToString().Substring(11);

            // With both others unchecked, pickLiv7 is chosen.
            if ((pick7[1] == "Local.png") && (pick7[2] == "Unchecked.png"))
                pick7 = pickEqLv7;
            else if ((pick7[1] == "Unchecked.png") && (pick7[2] == "Unchecked.png"))
                pick7 = pickLiv7;
            else if ((pick7[1] == "Unchecked.png") && (pick7[2] == "Visitant.png"))
                pick7 = pickLVv7;
            else if ((pick7[1] == "Local.png") && (pick7[2] == "Visitant.png"))
                pick7 = pickEqLVv7;

            localP7.Source = pick7[1];
            empateP7.Source = pick7[0];
            visitanteP7.Source = pick7[2];

        }

        /// <summary>
        /// Row 7's visitor handler, toggling slot 2 of pick7.
        /// </summary>
        private void visitanteP7_CheckedChanged(object sender, EventArgs e)
        {

            // Dropped when automatic and row 7's Retorno is "V".
            if (esAutomatico && responseGroup["Picks"][6]["Retorno"] == "V")
                return;

            if (visitanteP7.Source.ToString().Substring(11) == "Unchecked.png")
            {
                visitanteP7.Source = "Visitant.png";
            }

            else if (visitanteP7.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP7.Source = "Unchecked.png";
            }

            // Slot 2 holds the visitor state.
            pick7[2] = visitanteP7.Source.ToString().Substring(11);

            if (visitanteP7.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick7[1] == "Equal.png") || (pick7[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick7[1] == "Local.png") || (pick7[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick7[0] == "Equal.png") || (pick7[0] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick7[0] == "Visitant.png") || (pick7[0] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local unchecked (1) and draw unchecked (3) give 4, which keeps pick7.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick7 = pickEq7;
                        break;
                    case 1:
                        pick7 = pick7;
                        break;
                    case 2:
                        pick7 = pickEq7;
                        break;
                    case 3:
                        pick7 = pickVv7;
                        break;
                    case 4:
                        pick7 = pick7;
                        break;
                    case 5:
                        pick7 = pickEq7;
                        break;
                    case 6:
                        pick7 = pickLv7;
                        break;
                    case 7:
                        pick7 = pick6;
                        break;
                    case 8:
                        pick7 = pickLv7;
                        break;

                }

                localP7.Source = pick7[1];
                empateP7.Source = pick7[0];
                visitanteP7.Source = pick7[2];

            }

            // A set visitor clears the draw mark.
            if (visitanteP7.Source.ToString().Substring(11) == "Visitant.png" && empateP7.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP7.Source = "Unchecked.png";
            }

            // It also clears the local mark.
            if (visitanteP7.Source.ToString().Substring(11) == "Visitant.png" && localP7.Source.ToString().Substring(11) == "Local.png")
            {
                localP7.Source = "Unchecked.png";
            }

            pick7[1] = localP7.Source.ToString().Substring(11);
            pick7[0] = empateP7.Source.ToString().Substring(11);

            // Local alone selects pickLVv7, draw alone pickEqVv7.
            if ((pick7[1] == "Local.png") && (pick7[0] == "Unchecked.png"))
                pick7 = pickLVv7;
            else if ((pick7[1] == "Unchecked.png") && (pick7[0] == "Unchecked.png"))
                pick7 = pickLiv7;
            else if ((pick7[1] == "Unchecked.png") && (pick7[0] == "Equal.png"))
                pick7 = pickEqVv7;
            else if ((pick7[1] == "Local.png") && (pick7[0] == "Equal.png"))
                pick7 = pickEqLVv7;

            localP7.Source = pick7[1];
            empateP7.Source = pick7[0];
            visitanteP7.Source = pick7[2];

        }

        /// <summary>
        /// Row 8's local handler, reading Picks index 7, the last row, and working on pick8.
        /// </summary>
        private void localP8_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 8's Retorno is "L".
            if (esAutomatico && responseGroup["Picks"][7]["Retorno"] == "L")
                return;

            if (localP8.Source.ToString().Substring(11) == "Unchecked.png")
            {
                localP8.Source = "Local.png";
            }

            else if (localP8.Source.ToString().Substring(11) == "Local.png")
            {
                localP8.Source = "Unchecked.png";
            }

            // Slot 1 of pick8 records the local state.
            pick8[1] = localP8.Source.ToString().Substring(11);

            if (localP8.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick8[0] == "Equal.png") || (pick8[0] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick8[0] == "Local.png") || (pick8[0] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick8[2] == "Equal.png") || (pick8[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick8[2] == "Visitant.png") || (pick8[2] == "Visitant.png"))
                    visitant1 = 5;

                // Example: draw unchecked (1) and visitor set (5) give 6, and case 6 assigns
                // pickLv8.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick8 = pickEq8;
                        break;
                    case 1:
                        pick8 = pick8;
                        break;
                    case 2:
                        pick8 = pickEq8;
                        break;
                    case 3:
                        pick8 = pickVv8;
                        break;
                    case 4:
                        pick8 = pick8;
                        break;
                    case 5:
                        pick8 = pickEq8;
                        break;
                    case 6:
                        pick8 = pickLv8;
                        break;
                    case 7:
                        pick8 = pick7;
                        break;
                    case 8:
                        pick8 = pickLv8;
                        break;

                }

                localP8.Source = pick8[1];
                empateP8.Source = pick8[0];
                visitanteP8.Source = pick8[2];

            }

            // Setting local clears row 8's draw mark.
            if (localP8.Source.ToString().Substring(11) == "Local.png" && empateP8.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP8.Source = "Unchecked.png";
            }

            // It also clears the visitor mark.
            if (localP8.Source.ToString().Substring(11) == "Local.png" && visitanteP8.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP8.Source = "Unchecked.png";
            }

            pick8[0] = empateP8.Source.ToString().Substring(11);
            pick8[2] = visitanteP8.Source.ToString().Substring(11);

            // After a tap that set local, slots 0 and 2 are unchecked and pickLiv8 is chosen.
            if ((pick8[0] == "Equal.png") && (pick8[2] == "Unchecked.png"))
                pick8 = pickEqLv8;
            else if ((pick8[0] == "Unchecked.png") && (pick8[2] == "Unchecked.png"))
                pick8 = pickLiv8;
            else if ((pick8[0] == "Unchecked.png") && (pick8[2] == "Visitant.png"))
                pick8 = pickLVv8;
            else if ((pick8[0] == "Equal.png") && (pick8[2] == "Visitant.png"))
                pick8 = pickEqLVv8;

            // The P8 images are redrawn from pick8.
            localP8.Source = pick8[1];
            empateP8.Source = pick8[0];
            visitanteP8.Source = pick8[2];

        }

        /// <summary>
        /// Row 8's draw handler, toggling slot 0 of pick8.
        /// </summary>
        private void empateP8_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 8's Retorno is "E".
            if (esAutomatico && responseGroup["Picks"][7]["Retorno"] == "E")
                return;

            if (empateP8.Source.ToString().Substring(11) == "Unchecked.png")
            {
                empateP8.Source = "Equal.png";
            }

            else if (empateP8.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP8.Source = "Unchecked.png";
            }

            // Slot 0 holds the draw state.
            pick8[0] = empateP8.Source.ToString().Substring(11);

            if (empateP8.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick8[1] == "Equal.png") || (pick8[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick8[1] == "Local.png") || (pick8[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick8[2] == "Equal.png") || (pick8[2] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick8[2] == "Visitant.png") || (pick8[2] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local set (2) and visitor unchecked (3) give 5, and case 5 assigns
                // pickEq8.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick8 = pickEq8;
                        break;
                    case 1:
                        pick8 = pick8;
                        break;
                    case 2:
                        pick8 = pickEq8;
                        break;
                    case 3:
                        pick8 = pickVv8;
                        break;
                    case 4:
                        pick8 = pick8;
                        break;
                    case 5:
                        pick8 = pickEq8;
                        break;
                    case 6:
                        pick8 = pickLv8;
                        break;
                    case 7:
                        pick8 = pick7;
                        break;
                    case 8:
                        pick8 = pickLv8;
                        break;

                }

                localP8.Source = pick8[1];
                empateP8.Source = pick8[0];
                visitanteP8.Source = pick8[2];

            }

            // A set draw clears the local mark.
            if (empateP8.Source.ToString().Substring(11) == "Equal.png" && localP8.Source.ToString().Substring(11) == "Local.png")
            {
                localP8.Source = "Unchecked.png";
            }

            // It also clears the visitor mark.
            if (empateP8.Source.ToString().Substring(11) == "Equal.png" && visitanteP8.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP8.Source = "Unchecked.png";
            }

            pick8[1] = localP8.Source.ToString().Substring(11);
            pick8[2] = visitanteP8.Source.ToString().Substring(11);

            // Local and visitor unchecked select pickLiv8.
            if ((pick8[1] == "Local.png") && (pick8[2] == "Unchecked.png"))
                pick8 = pickEqLv8;
            else if ((pick8[1] == "Unchecked.png") && (pick8[2] == "Unchecked.png"))
                pick8 = pickLiv8;
            else if ((pick8[1] == "Unchecked.png") && (pick8[2] == "Visitant.png"))
                pick8 = pickLVv8;
            else if ((pick8[1] == "Local.png") && (pick8[2] == "Visitant.png"))
                pick8 = pickEqLVv8;

            localP8.Source = pick8[1];
            empateP8.Source = pick8[0];
            visitanteP8.Source = pick8[2];

        }

        /// <summary>
        /// Row 8's visitor handler, toggling slot 2 of pick8.
        /// </summary>
        private void visitanteP8_CheckedChanged(object sender, EventArgs e)
        {
            // Dropped when automatic and row 8's Retorno is "V".
            if (esAutomatico && responseGroup["Picks"][7]["Retorno"] == "V")
                return;

            if (visitanteP8.Source.ToString().Substring(11) == "Unchecked.png")
            {
                visitanteP8.Source = "Visitant.png";
            }

            else if (visitanteP8.Source.ToString().Substring(11) == "Visitant.png")
            {
                visitanteP8.Source = "Unchecked.png";
            }

            // Slot 2 holds the visitor state.
            pick8[2] = visitanteP8.Source.ToString().Substring(11);

            if (visitanteP8.Source.ToString().Substring(11) == "Unchecked.png")
            {
                var local1 = 0;
                if ((pick8[1] == "Equal.png") || (pick8[1] == "Unchecked.png"))
                    local1 = 1;
                else if ((pick8[1] == "Local.png") || (pick8[1] == "Local.png"))
                    local1 = 2;

                var visitant1 = 0;
                if ((pick8[0] == "Equal.png") || (pick8[0] == "Unchecked.png"))
                    visitant1 = 3;
                else if ((pick8[0] == "Visitant.png") || (pick8[0] == "Visitant.png"))
                    visitant1 = 5;

                // Example: local unchecked (1) and draw unchecked (3) give 4, which keeps pick8.
                switch (local1 + visitant1)
                {
                    case 0:
                        pick8 = pickEq8;
                        break;
                    case 1:
                        pick8 = pick8;
                        break;
                    case 2:
                        pick8 = pickEq8;
                        break;
                    case 3:
                        pick8 = pickVv8;
                        break;
                    case 4:
                        pick8 = pick8;
                        break;
                    case 5:
                        pick8 = pickEq8;
                        break;
                    case 6:
                        pick8 = pickLv8;
                        break;
                    case 7:
                        pick8 = pick7;
                        break;
                    case 8:
                        pick8 = pickLv8;
                        break;

                }

                localP8.Source = pick8[1];
                empateP8.Source = pick8[0];
                visitanteP8.Source = pick8[2];

            }

            // A set visitor clears the draw mark.
            if (visitanteP8.Source.ToString().Substring(11) == "Visitant.png" && empateP8.Source.ToString().Substring(11) == "Equal.png")
            {
                empateP8.Source = "Unchecked.png";
            }

            // It also clears the local mark.
            if (visitanteP8.Source.ToString().Substring(11) == "Visitant.png" && localP8.Source.ToString().Substring(11) == "Local.png")
            {
                localP8.Source = "Unchecked.png";
            }

            pick8[1] = localP8.Source.ToString().Substring(11);
            pick8[0] = empateP8.Source.ToString().Substring(11);

            // Local alone selects pickLVv8, and both unchecked select pickLiv8.
            if ((pick8[1] == "Local.png") && (pick8[0] == "Unchecked.png"))
                pick8 = pickLVv8;
            else if ((pick8[1] == "Unchecked.png") && (pick8[0] == "Unchecked.png"))
                pick8 = pickLiv8;
            else if ((pick8[1] == "Unchecked.png") && (pick8[0] == "Equal.png"))
                pick8 = pickEqVv8;
            else if ((pick8[1] == "Local.png") && (pick8[0] == "Equal.png"))
                pick8 = pickEqLVv8;

            // The final redraw shows slot 2 of pick8 on the visitor image.
            localP8.Source = pick8[1];
            empateP8.Source = pick8[0];
            visitanteP8.Source = pick8[2];

        }

        /// <summary>
        /// Shows or hides the direct children of slPools that are not StackLayouts, such as the
        /// Label lbJornada. The text starts as "Detalles ▼", so the first click takes the else
        /// branch: it sets "Detalles ▲" and hides them, and the next click shows them again.
        /// </summary>
        void btnDetail_Clicked(System.Object sender, System.EventArgs e)
        {

            // The exact text, arrow character included, decides the branch, so a change to either
            // label text must be made in both places.
            if (btnDetail.Text == "Detalles ▲")
            {
                btnDetail.Text = "Detalles ▼";
                foreach (var viewLayout in slPools.Children)
                {
                    // The ternary is equivalent to "not a StackLayout".
                    if ((viewLayout is StackLayout)?false:true)
                        viewLayout.IsVisible = true;
                }

            }
            else
            {
                btnDetail.Text = "Detalles ▲";
                foreach (var viewLayout in slPools.Children)
                {
                    if ((viewLayout is StackLayout) ? false : true)
                        viewLayout.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Builds the whole view in code. A header places the iOS-only back button and the title in
        /// an AbsoluteLayout, and below it a ScrollView stacks the loader, lbResult, btnDetail,
        /// slPools and btnSave. The eight rows come from BuildPoolRow, which assigns each row's
        /// control fields through out parameters and wires its three tap handlers. btnSave.Clicked
        /// goes to Save_Clicked, and the last statement replaces the page Content.
        /// </summary>
        private void InitializeComponent()
        {
            var textColor = Color.FromHex("#202020");
            var accentColor = Color.FromHex("#253EBA");

            BackgroundColor = Color.FromHex("#EEEEEE");

            btnGoBack = new Button
            {
                TextColor = Color.White,
                WidthRequest = 30,
                HeightRequest = 30,
                BackgroundColor = Color.Transparent,
                IsVisible = Device.RuntimePlatform == Device.iOS,
                Image = Device.RuntimePlatform == Device.iOS ? (FileImageSource)"Back.png" : null
            };

            var lbTitle = new Label
            {
                Text = "Mi Quiniela Grupal",
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                TextColor = textColor,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            AbsoluteLayout.SetLayoutBounds(lbTitle, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(lbTitle, AbsoluteLayoutFlags.All);

            var header = new AbsoluteLayout();
            header.Children.Add(btnGoBack);
            header.Children.Add(lbTitle);

            loader = new ActivityIndicator { Color = accentColor, IsRunning = true };

            lbResult = new Label
            {
                FontSize = 20,
                Text = "Resultado",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = textColor
            };

            btnDetail = new ButtonNormal
            {
                Text = "Detalles ▼",
                TextColor = Color.White,
                BackgroundColor = accentColor,
                HeightRequest = 35,
                IsVisible = false
            };

            lbJornada = new Label
            {
                FontSize = 25,
                Text = "",
                HorizontalOptions = LayoutOptions.Center,
                TextColor = textColor
            };

            slP1 = BuildPoolRow(out ivC1, out ivL1, out lbL1, out localP1, out empateP1, out visitanteP1, out lbV1, out ivV1, localP1_CheckedChanged, empateP1_CheckedChanged, visitanteP1_CheckedChanged);
            slP2 = BuildPoolRow(out ivC2, out ivL2, out lbL2, out localP2, out empateP2, out visitanteP2, out lbV2, out ivV2, localP2_CheckedChanged, empateP2_CheckedChanged, visitanteP2_CheckedChanged);
            slP3 = BuildPoolRow(out ivC3, out ivL3, out lbL3, out localP3, out empateP3, out visitanteP3, out lbV3, out ivV3, localP3_CheckedChanged, empateP3_CheckedChanged, visitanteP3_CheckedChanged);
            slP4 = BuildPoolRow(out ivC4, out ivL4, out lbL4, out localP4, out empateP4, out visitanteP4, out lbV4, out ivV4, localP4_CheckedChanged, empateP4_CheckedChanged, visitanteP4_CheckedChanged);
            slP5 = BuildPoolRow(out ivC5, out ivL5, out lbL5, out localP5, out empateP5, out visitanteP5, out lbV5, out ivV5, localP5_CheckedChanged, empateP5_CheckedChanged, visitanteP5_CheckedChanged);
            slP6 = BuildPoolRow(out ivC6, out ivL6, out lbL6, out localP6, out empateP6, out visitanteP6, out lbV6, out ivV6, localP6_CheckedChanged, empateP6_CheckedChanged, visitanteP6_CheckedChanged);
            slP7 = BuildPoolRow(out ivC7, out ivL7, out lbL7, out localP7, out empateP7, out visitanteP7, out lbV7, out ivV7, localP7_CheckedChanged, empateP7_CheckedChanged, visitanteP7_CheckedChanged);
            slP8 = BuildPoolRow(out ivC8, out ivL8, out lbL8, out localP8, out empateP8, out visitanteP8, out lbV8, out ivV8, localP8_CheckedChanged, empateP8_CheckedChanged, visitanteP8_CheckedChanged);

            var rows = new StackLayout
            {
                Children = { slP1, slP2, slP3, slP4, slP5, slP6, slP7, slP8 }
            };

            var frame = new FrameShadow
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(10),
                Content = rows
            };

            slPools = new StackLayout
            {
                Spacing = 20,
                VerticalOptions = LayoutOptions.Center,
                Children = { lbJornada, frame }
            };

            btnSave = new Button
            {
                BackgroundColor = accentColor,
                Text = "Guardar",
                HeightRequest = 55,
                TextColor = Color.White,
                FontSize = 25
            };
            btnSave.Clicked += Save_Clicked;

            var body = new StackLayout
            {
                Children = { loader, lbResult, btnDetail, slPools, btnSave }
            };

            var scroll = new ScrollView
            {
                IsClippedToBounds = true,
                Content = body
            };

            Content = new StackLayout
            {
                Padding = new Thickness(20),
                Children = { header, scroll }
            };
        }

        /// <summary>
        /// Builds one hidden match row and returns its container, handing each control back through
        /// an out parameter. The grid columns are: circle, local crest, local name, the three
        /// picks, visitor name and visitor crest.
        /// </summary>
        private StackLayout BuildPoolRow(out CircleImageNormal circle, out CachedImage localTeam, out AutoLabel localName,
            out Image localPick, out Image equalPick, out Image visitantPick, out AutoLabel visitantName, out CachedImage visitantTeam,
            EventHandler localTapped, EventHandler equalTapped, EventHandler visitantTapped)
        {
            // Same dark text colour as InitializeComponent, repeated locally.
            var textColor = Color.FromHex("#202020");

            var grid = new Grid();
            // A single row, 45 units high, fits the 45-unit crest images.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
            // Column 0 is a fixed 14 units for the 14-unit circle.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(14) });
            // The star columns share what is left after 14 units and the auto-sized pick column in
            // the ratio 18:25:25:18, a total of 86. Each crest column gets 18/86 of that space and
            // each name column 25/86.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            // The pick column is Auto, so it is as wide as the three 27-unit images.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });

            circle = new CircleImageNormal
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 14,
                WidthRequest = 14
            };
            // Children.Add takes the column first and the row second, so this places the circle at
            // column 0, row 0.
            grid.Children.Add(new StackLayout { Children = { circle } }, 0, 0);

            localTeam = CreateTeamImage();
            grid.Children.Add(new StackLayout { Children = { localTeam } }, 1, 0);

            localName = new AutoLabel { Text = "", TextColor = textColor };
            grid.Children.Add(new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Children = { localName }
            }, 2, 0);

            // The handlers go in local, draw, visitor order, the same order in which the images
            // sit in the horizontal stack.
            localPick = CreatePickImage(localTapped);
            equalPick = CreatePickImage(equalTapped);
            visitantPick = CreatePickImage(visitantTapped);
            grid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { localPick, equalPick, visitantPick }
            }, 3, 0);

            visitantName = new AutoLabel { TextColor = textColor };
            grid.Children.Add(new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Children = { visitantName }
            }, 4, 0);

            visitantTeam = CreateTeamImage();
            grid.Children.Add(new StackLayout { Children = { visitantTeam } }, 5, 0);

            // The row starts hidden, and the constructor's visibility loop does not reach it
            // because it sits inside the frame.
            return new StackLayout
            {
                IsVisible = false,
                Children = { grid }
            };
        }

        /// <summary>
        /// Creates a 45 by 45 crest image filled edge to edge and cut to a circle.
        /// </summary>
        private CachedImage CreateTeamImage()
        {
            var image = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                WidthRequest = 45,
                HeightRequest = 45
            };
            // The border colour is the page accent colour in lowercase. The border size is 60 on
            // iOS, 30 on Android and 0 on other platforms.
            image.Transformations.Add(new CircleTransformation
            {
                BorderHexColor = "#253eba",
                BorderSize = Device.RuntimePlatform == Device.iOS ? 60 : (Device.RuntimePlatform == Device.Android ? 30 : 0)
            });
            return image;
        }

        /// <summary>
        /// Creates a 27 by 27 pick image that starts unselected and calls the given handler when
        /// tapped.
        /// </summary>
        private Image CreatePickImage(EventHandler tapped)
        {
            var image = new Image
            {
                Source = "Unchecked.png",
                WidthRequest = 27,
                HeightRequest = 27
            };
            // The handlers ignore sender and e, so which option a tap changes depends only on
            // which handler is passed here.
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            // The recognizer is attached to the image itself, so only taps on the image's own area
            // count.
            image.GestureRecognizers.Add(tap);
            return image;
        }
    }
}
