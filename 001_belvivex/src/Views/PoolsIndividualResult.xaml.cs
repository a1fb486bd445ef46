/*
 * Builds, in code, a page that shows one user's pool result for a matchday. The page has a header
 * with a back button, a result title, a hidden hits and misses summary, a details button, and a
 * hidden scrollable list of up to eight match rows. InitializeComponent calls CreatePoolRow eight
 * times, and each call hands its widgets back through out parameters into the numbered fields, so
 * later code reaches a row's controls by field name rather than by walking the tree. The
 * constructor then reads the stored user id, creates two HttpClient instances, wires both buttons
 * and calls cargarPartidos. OnSizeAllocated narrows the choice images on Android according to
 * screen width and the matches count.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Xamarin.Forms;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Newtonsoft.Json;
using Plugin.Share;

namespace belvivex.Views
{
    public partial class PoolsIndividualResult : ContentPage
    {
        /// <summary>
        /// Shown, and given its image, only on iOS; on other platforms it is built and wired but
        /// stays hidden.
        /// </summary>
        Button btnGoBack;
        ActivityIndicator loader;
        Label lbResult;
        Label lbAciertos;
        Label lbAciertosResult;
        Label lbNoAciertos;
        Label lbNoAciertosResult;
        ButtonNormal btnDetail;
        ScrollView slPools;
        StackLayout stackLayout;
        Label lbJornada;
        /// <summary>
        /// Taken from the first row's grid only, so changing these resizes row 1 alone; rows 2 to 8
        /// each own separate definitions.
        /// </summary>
        RowDefinition rowSl1H1;
        ColumnDefinition colW1, colW2, colW3, colW4, colW5, colW6;
        /// <summary>
        /// Eight match rows. In every numbered set from slP through ivV, number N is filled by the
        /// Nth CreatePoolRow call and belongs to row N.
        /// </summary>
        StackLayout slP1, slP2, slP3, slP4, slP5, slP6, slP7, slP8;
        CircleImageNormal ivC1, ivC2, ivC3, ivC4, ivC5, ivC6, ivC7, ivC8;
        CachedImage ivL1, ivL2, ivL3, ivL4, ivL5, ivL6, ivL7, ivL8;
        AutoLabel lbL1, lbL2, lbL3, lbL4, lbL5, lbL6, lbL7, lbL8;
        /// <summary>
        /// The three choice images of each row, in the order local, draw, visitor; each starts as
        /// Unchecked.png at 27 by 27.
        /// </summary>
        Image localP1, localP2, localP3, localP4, localP5, localP6, localP7, localP8;
        Image empateP1, empateP2, empateP3, empateP4, empateP5, empateP6, empateP7, empateP8;
        Image visitanteP1, visitanteP2, visitanteP3, visitanteP4, visitanteP5, visitanteP6, visitanteP7, visitanteP8;
        AutoLabel lbV1, lbV2, lbV3, lbV4, lbV5, lbV6, lbV7, lbV8;
        CachedImage ivV1, ivV2, ivV3, ivV4, ivV5, ivV6, ivV7, ivV8;

        /// <summary>
        /// Parsed from the constructor's string argument.
        /// </summary>
        int jornada;
        /// <summary>
        /// Number of match rows in play. OnSizeAllocated resizes rows 1 to 4 as this reaches each
        /// of those counts, and rows 5 to 8 only when it equals exactly 8. At its default of 0, no
        /// resizing happens.
        /// </summary>
        int matches;
        string numero;
        /// <summary>
        /// Read from the application properties under Settings.ID_SHARED_PREF and kept untyped.
        /// </summary>
        object id;
        string dateNext;
        string pools;
        string poolsExiste;
        string poolsResult;
        HttpClient clientPools;
        HttpClient clientPoolsLoad;
        string selectionP1, selectionP2, selectionP3, selectionP4, selectionP5, selectionP6, selectionP7, selectionP8;
        bool blLP1, blLP2, blLP3, blLP4, blLP5, blLP6, blLP7, blLP8;
        bool blEP1, blEP2, blEP3, blEP4, blEP5, blEP6, blEP7, blEP8;
        bool blVP1, blVP2, blVP3, blVP4, blVP5, blVP6, blVP7, blVP8;

        public PoolsIndividualResult(string jornada, string numero)
        {
            // Must run first: btnGoBack, btnDetail, slPools and every other control field are null
            // until it has built the tree.
            InitializeComponent();

           setupHelper();
            // Convert.ToInt32 returns 0 for a null string and throws FormatException for text that
            // is not an integer, so callers must pass a numeric matchday.
            this.jornada = Convert.ToInt32(jornada);
            this.numero = numero;
            // The Properties indexer throws KeyNotFoundException if the key was never stored, so
            // the id must be saved before this page is created.
            id = Application.Current.Properties[Settings.ID_SHARED_PREF];
            clientPools = new HttpClient();
            clientPoolsLoad = new HttpClient();
            // PopModalAsync assumes the page was pushed modally; the returned task is not awaited.
            btnGoBack.Clicked += (s, e) => Navigation.PopModalAsync();
            // Toggles only the ScrollView. stackLayout inside it and each match row carry their
            // own IsVisible, which start false, so content appears only once those are also set
            // true.
            btnDetail.Clicked += (s, e) => slPools.IsVisible = !slPools.IsVisible;
            // Called last, once every control and both HTTP clients exist.
            cargarPartidos();
        }

        public void setupHelper(){
        }

        /// <summary>
        /// Builds the page tree and fills every control field. The title gets proportional bounds
        /// of 0, 0, 1, 1, so it spans the whole header. The summary grid has rows of 30, 30 and 40
        /// units and two equal star columns; its labels start hidden, and btnDetail spans both
        /// columns in the last row. After the eight rows are built, slP1.Children[0] is cast to
        /// Grid, which holds because CreatePoolRow makes the grid the row's only child; rowSl1H1
        /// and colW1 to colW6 are that first grid's definitions.
        /// </summary>
        void InitializeComponent()
        {
            var darkText = Color.FromHex("#202020");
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
                Text = "Resultado de Mi Quiniela",
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                TextColor = darkText,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            AbsoluteLayout.SetLayoutBounds(lbTitle, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(lbTitle, AbsoluteLayoutFlags.All);

            var header = new AbsoluteLayout();
            header.Children.Add(btnGoBack);
            header.Children.Add(lbTitle);

            loader = new ActivityIndicator { Color = Color.Red, IsRunning = false };

            lbResult = new Label
            {
                FontSize = 20,
                Margin = new Thickness(0, 20, 0, 0),
                Text = "Resultado ",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = darkText
            };

            var summary = new Grid();
            summary.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            summary.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            summary.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            summary.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            summary.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });

            lbAciertos = new Label { Text = "Aciertos:", TextColor = darkText, FontSize = 15, IsVisible = false };
            lbAciertosResult = new Label { Text = "", TextColor = Color.Gray, FontSize = 15, IsVisible = false };
            lbNoAciertos = new Label { Text = "Fallos:", TextColor = darkText, FontSize = 15, IsVisible = false };
            lbNoAciertosResult = new Label { Text = "", TextColor = Color.Gray, FontSize = 15, IsVisible = false };
            btnDetail = new ButtonNormal
            {
                Text = "Detalles ▼",
                TextColor = Color.White,
                BackgroundColor = Color.FromHex("#253EBA"),
                HeightRequest = 35
            };

            summary.Children.Add(lbAciertos, 0, 0);
            summary.Children.Add(lbAciertosResult, 1, 0);
            summary.Children.Add(lbNoAciertos, 0, 1);
            summary.Children.Add(lbNoAciertosResult, 1, 1);
            summary.Children.Add(btnDetail, 0, 2);
            Grid.SetColumnSpan(btnDetail, 2);

            slP1 = CreatePoolRow(out ivC1, out ivL1, out lbL1, out localP1, out empateP1, out visitanteP1, out lbV1, out ivV1);
            slP2 = CreatePoolRow(out ivC2, out ivL2, out lbL2, out localP2, out empateP2, out visitanteP2, out lbV2, out ivV2);
            slP3 = CreatePoolRow(out ivC3, out ivL3, out lbL3, out localP3, out empateP3, out visitanteP3, out lbV3, out ivV3);
            slP4 = CreatePoolRow(out ivC4, out ivL4, out lbL4, out localP4, out empateP4, out visitanteP4, out lbV4, out ivV4);
            slP5 = CreatePoolRow(out ivC5, out ivL5, out lbL5, out localP5, out empateP5, out visitanteP5, out lbV5, out ivV5);
            slP6 = CreatePoolRow(out ivC6, out ivL6, out lbL6, out localP6, out empateP6, out visitanteP6, out lbV6, out ivV6);
            slP7 = CreatePoolRow(out ivC7, out ivL7, out lbL7, out localP7, out empateP7, out visitanteP7, out lbV7, out ivV7);
            slP8 = CreatePoolRow(out ivC8, out ivL8, out lbL8, out localP8, out empateP8, out visitanteP8, out lbV8, out ivV8);

            var firstGrid = (Grid)slP1.Children[0];
            rowSl1H1 = firstGrid.RowDefinitions[0];
            colW1 = firstGrid.ColumnDefinitions[0];
            colW2 = firstGrid.ColumnDefinitions[1];
            colW3 = firstGrid.ColumnDefinitions[2];
            colW4 = firstGrid.ColumnDefinitions[3];
            colW5 = firstGrid.ColumnDefinitions[4];
            colW6 = firstGrid.ColumnDefinitions[5];

            var pools = new StackLayout();
            pools.Children.Add(slP1);
            pools.Children.Add(slP2);
            pools.Children.Add(slP3);
            pools.Children.Add(slP4);
            pools.Children.Add(slP5);
            pools.Children.Add(slP6);
            pools.Children.Add(slP7);
            pools.Children.Add(slP8);

            lbJornada = new Label
            {
                FontSize = 25,
                Text = "Jornada ",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = darkText
            };

            stackLayout = new StackLayout { Spacing = 20, VerticalOptions = LayoutOptions.Center, IsVisible = false };
            stackLayout.Children.Add(lbJornada);
            stackLayout.Children.Add(new FrameShadow
            {
                Padding = new Thickness(10),
                BackgroundColor = Color.White,
                Content = pools
            });

            slPools = new ScrollView { IsVisible = false, IsClippedToBounds = true, Content = stackLayout };

            var root = new StackLayout { Padding = new Thickness(20) };
            root.Children.Add(header);
            root.Children.Add(loader);
            root.Children.Add(lbResult);
            root.Children.Add(summary);
            root.Children.Add(slPools);

            Content = root;
        }

        /// <summary>
        /// Builds one hidden match row and returns its outer StackLayout, handing back the row's
        /// eight widgets through out parameters so the caller can store them in the numbered
        /// fields.
        /// </summary>
        StackLayout CreatePoolRow(out CircleImageNormal ivC, out CachedImage ivL, out AutoLabel lbL, out Image localP, out Image empateP, out Image visitanteP, out AutoLabel lbV, out CachedImage ivV)
        {
            var darkText = Color.FromHex("#202020");

            var grid = new Grid();
            // One 45-unit row, matching the 45 by 45 crest images.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
            // The columns hold, in order: status circle, local crest, local name, choices, visitor
            // name and visitor crest. The four star columns share what is left after the 14 fixed
            // units and the Auto column, in the ratio 18:25:25:18. For example, with 258 units
            // left, each crest column gets 54 and each name column gets 75.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(14) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            // An Auto column takes the width of the three choice images, so narrowing them in
            // OnSizeAllocated leaves more room for the star columns.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });

            // A 14 by 14 circle sits in the fixed 14-unit first column.
            ivC = new CircleImageNormal { VerticalOptions = LayoutOptions.CenterAndExpand, HeightRequest = 14, WidthRequest = 14 };
            var circleCell = new StackLayout();
            circleCell.Children.Add(ivC);
            grid.Children.Add(circleCell, 0, 0);

            // Placed in the 18-star column, so its drawn width can fall below its requested 45
            // when space is short.
            ivL = CreateTeamImage();
            var localImageCell = new StackLayout();
            localImageCell.Children.Add(ivL);
            grid.Children.Add(localImageCell, 1, 0);

            lbL = new AutoLabel { Text = "", TextColor = darkText };
            var localNameCell = new StackLayout { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
            localNameCell.Children.Add(lbL);
            grid.Children.Add(localNameCell, 2, 0);

            // Created and added in the order local, draw, visitor, which matches the field sets
            // localP, empateP and visitanteP.
            localP = CreateUncheckedImage();
            empateP = CreateUncheckedImage();
            visitanteP = CreateUncheckedImage();
            var choices = new StackLayout { Orientation = StackOrientation.Horizontal };
            choices.Children.Add(localP);
            choices.Children.Add(empateP);
            choices.Children.Add(visitanteP);
            grid.Children.Add(choices, 3, 0);

            // Unlike lbL, no Text is set here, so it keeps the label's default until filled.
            lbV = new AutoLabel { TextColor = darkText };
            var visitorNameCell = new StackLayout { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
            visitorNameCell.Children.Add(lbV);
            grid.Children.Add(visitorNameCell, 4, 0);

            ivV = CreateTeamImage();
            var visitorImageCell = new StackLayout();
            visitorImageCell.Children.Add(ivV);
            grid.Children.Add(visitorImageCell, 5, 0);

            // The row starts hidden and holds the grid as its only child, which
            // InitializeComponent relies on when it reads Children[0] as a Grid.
            var row = new StackLayout { IsVisible = false };
            row.Children.Add(grid);
            return row;
        }

        /// <summary>
        /// Returns a 45 by 45 image that fills its box (cropping any overflow) and is drawn as a
        /// circle with a blue border.
        /// </summary>
        static CachedImage CreateTeamImage()
        {
            var image = new CachedImage { Aspect = Aspect.AspectFill, WidthRequest = 45, HeightRequest = 45 };
            // Border size is chosen per platform: 60 on iOS, 30 on Android and 0 on any other
            // platform.
            image.Transformations.Add(new CircleTransformation
            {
                BorderHexColor = "#253eba",
                BorderSize = Device.RuntimePlatform == Device.iOS ? 60 : Device.RuntimePlatform == Device.Android ? 30 : 0
            });
            return image;
        }

        /// <summary>
        /// Every choice starts unchecked at 27 by 27; OnSizeAllocated may later change only the
        /// width, so the height stays at 27.
        /// </summary>
        static Image CreateUncheckedImage()
        {
            return new Image { Source = "Unchecked.png", WidthRequest = 27, HeightRequest = 27 };
        }

        /// <summary>
        /// Called whenever the page receives a size, possibly several times, so each call reapplies
        /// widths from the current width and matches.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            // The base call keeps the page's normal size handling before the widths are adjusted.
            base.OnSizeAllocated(width, height);

            // Device.OnPlatform runs only the delegate for the current platform. Every iOS branch
            // has an empty body, so on iOS the choice images keep their built size.
            Device.OnPlatform(
                iOS: () =>
                {
                    if (width >= 414)
                    {

                    }
                    else if (width >= 375)
                    {

                    }
                    else if (width >= 320 && height >= 500)
                    {
                    }
                    else if (width >= 320)
                    {
                    }
                },

                Android: () =>
                {

                    // Widths are tested widest first, and the first match wins: 414 and up gives
                    // 16, 375 to 413 gives 13, and 320 to 374 gives 10 whatever the height. Below
                    // 320, nothing changes. For example, width 390 with matches 8 lands in the 375
                    // branch and sets all 24 choice images to 13.
                    if (width >= 414)
                    {
                        // Rows 1 to 4 are resized one at a time as matches reaches each count, so
                        // matches 3 resizes rows 1 to 3 and leaves row 4 at 27.
                        if (matches >= 1)
                        {
                            // Only WidthRequest changes, so the image keeps its 27-unit height and
                            // the Auto column narrows to three images of the new width.
                            localP1.WidthRequest = 16;
                            localP1.WidthRequest = 16;
                            empateP1.WidthRequest = 16;
                            empateP1.WidthRequest = 16;
                            visitanteP1.WidthRequest = 16;
                            visitanteP1.WidthRequest = 16;
                        }
                        if (matches >= 2)
                        {
                            localP2.WidthRequest = 16;
                            localP2.WidthRequest = 16;
                            empateP2.WidthRequest = 16;
                            empateP2.WidthRequest = 16;
                            visitanteP2.WidthRequest = 16;
                            visitanteP2.WidthRequest = 16;
                        }
                        if (matches >= 3)
                        {
                            localP3.WidthRequest = 16;
                            localP3.WidthRequest = 16;
                            empateP3.WidthRequest = 16;
                            empateP3.WidthRequest = 16;
                            visitanteP3.WidthRequest = 16;
                            visitanteP3.WidthRequest = 16;
                        }
                        if (matches >= 4)
                        {
                            localP4.WidthRequest = 16;
                            localP4.WidthRequest = 16;
                            empateP4.WidthRequest = 16;
                            empateP4.WidthRequest = 16;
                            visitanteP4.WidthRequest = 16;
                            visitanteP4.WidthRequest = 16;
                        }
                        // Rows 5 to 8 are resized together, and only when matches is exactly 8;
                        // with 5, 6 or 7 matches, only rows 1 to 4 shrink.
                        if (matches == 8)
                        {
                            localP5.WidthRequest = 16;
                            localP5.WidthRequest = 16;
                            empateP5.WidthRequest = 16;
                            empateP5.WidthRequest = 16;
                            visitanteP5.WidthRequest = 16;
                            visitanteP5.WidthRequest = 16;
                            localP6.WidthRequest = 16;
                            localP6.WidthRequest = 16;
                            empateP6.WidthRequest = 16;
                            empateP6.WidthRequest = 16;
                            visitanteP6.WidthRequest = 16;
                            visitanteP6.WidthRequest = 16;
                            localP7.WidthRequest = 16;
                            localP7.WidthRequest = 16;
                            empateP7.WidthRequest = 16;
                            empateP7.WidthRequest = 16;
                            visitanteP7.WidthRequest = 16;
                            visitanteP7.WidthRequest = 16;
                            localP8.WidthRequest = 16;
                            localP8.WidthRequest = 16;
                            empateP8.WidthRequest = 16;
                            empateP8.WidthRequest = 16;
                            visitanteP8.WidthRequest = 16;
                            visitanteP8.WidthRequest = 16;

                        }
                    }
                    else if (width >= 375)
                    {
                        // Same pattern as the widest branch, with 13 in place of 16.
                        if (matches >= 1)
                        {
                            localP1.WidthRequest = 13;
                            localP1.WidthRequest = 13;
                            empateP1.WidthRequest = 13;
                            empateP1.WidthRequest = 13;
                            visitanteP1.WidthRequest = 13;
                            visitanteP1.WidthRequest = 13;
                        }
                        if (matches >= 2)
                        {
                            localP2.WidthRequest = 13;
                            localP2.WidthRequest = 13;
                            empateP2.WidthRequest = 13;
                            empateP2.WidthRequest = 13;
                            visitanteP2.WidthRequest = 13;
                            visitanteP2.WidthRequest = 13;
                        }
                        if (matches >= 3)
                        {
                            localP3.WidthRequest = 13;
                            localP3.WidthRequest = 13;
                            empateP3.WidthRequest = 13;
                            empateP3.WidthRequest = 13;
                            visitanteP3.WidthRequest = 13;
                            visitanteP3.WidthRequest = 13;
                        }
                        if (matches >= 4)
                        {
                            localP4.WidthRequest = 13;
                            localP4.WidthRequest = 13;
                            empateP4.WidthRequest = 13;
                            empateP4.WidthRequest = 13;
                            visitanteP4.WidthRequest = 13;
                            visitanteP4.WidthRequest = 13;
                        }
                        // Again, rows 5 to 8 are resized only at exactly 8 matches.
                        if (matches == 8)
                        {
                            localP5.WidthRequest = 13;
                            localP5.WidthRequest = 13;
                            empateP5.WidthRequest = 13;
                            empateP5.WidthRequest = 13;
                            visitanteP5.WidthRequest = 13;
                            visitanteP5.WidthRequest = 13;
                            localP6.WidthRequest = 13;
                            localP6.WidthRequest = 13;
                            empateP6.WidthRequest = 13;
                            empateP6.WidthRequest = 13;
                            visitanteP6.WidthRequest = 13;
                            visitanteP6.WidthRequest = 13;
                            localP7.WidthRequest = 13;
                            localP7.WidthRequest = 13;
                            empateP7.WidthRequest = 13;
                            empateP7.WidthRequest = 13;
                            visitanteP7.WidthRequest = 13;
                            visitanteP7.WidthRequest = 13;
                            localP8.WidthRequest = 13;
                            localP8.WidthRequest = 13;
                            empateP8.WidthRequest = 13;
                            empateP8.WidthRequest = 13;
                            visitanteP8.WidthRequest = 13;
                            visitanteP8.WidthRequest = 13;

                        }
                    }
                    else if (width >= 320 && height >= 500)
                    {
                        // This branch and the next set the same width of 10, so for widths of 320
                        // and up the height test at 500 does not change the result.
                        if (matches >= 1)
                        {
                            localP1.WidthRequest = 10;
                            localP1.WidthRequest = 10;
                            empateP1.WidthRequest = 10;
                            empateP1.WidthRequest = 10;
                            visitanteP1.WidthRequest = 10;
                            visitanteP1.WidthRequest = 10;
                        }
                        if (matches >= 2)
                        {
                            localP2.WidthRequest = 10;
                            localP2.WidthRequest = 10;
                            empateP2.WidthRequest = 10;
                            empateP2.WidthRequest = 10;
                            visitanteP2.WidthRequest = 10;
                            visitanteP2.WidthRequest = 10;
                        }
                        if (matches >= 3)
                        {
                            localP3.WidthRequest = 10;
                            localP3.WidthRequest = 10;
                            empateP3.WidthRequest = 10;
                            empateP3.WidthRequest = 10;
                            visitanteP3.WidthRequest = 10;
                            visitanteP3.WidthRequest = 10;
                        }
                        if (matches >= 4)
                        {
                            localP4.WidthRequest = 10;
                            localP4.WidthRequest = 10;
                            empateP4.WidthRequest = 10;
                            empateP4.WidthRequest = 10;
                            visitanteP4.WidthRequest = 10;
                            visitanteP4.WidthRequest = 10;
                        }
                        // Rows 5 to 8 again depend on matches being exactly 8.
                        if (matches == 8)
                        {
                            localP5.WidthRequest = 10;
                            localP5.WidthRequest = 10;
                            empateP5.WidthRequest = 10;
                            empateP5.WidthRequest = 10;
                            visitanteP5.WidthRequest = 10;
                            visitanteP5.WidthRequest = 10;
                            localP6.WidthRequest = 10;
                            localP6.WidthRequest = 10;
                            empateP6.WidthRequest = 10;
                            empateP6.WidthRequest = 10;
                            visitanteP6.WidthRequest = 10;
                            visitanteP6.WidthRequest = 10;
                            localP7.WidthRequest = 10;
                            localP7.WidthRequest = 10;
                            empateP7.WidthRequest = 10;
                            empateP7.WidthRequest = 10;
                            visitanteP7.WidthRequest = 10;
                            visitanteP7.WidthRequest = 10;
                            localP8.WidthRequest = 10;
                            localP8.WidthRequest = 10;
                            empateP8.WidthRequest = 10;
                            empateP8.WidthRequest = 10;
                            visitanteP8.WidthRequest = 10;
                            visitanteP8.WidthRequest = 10;

                        }
                    }
                    else if (width >= 320)
                    {
                        // Reached only for widths from 320 to 374 whose height is under 500.
                        if (matches >= 1)
                        {
                            localP1.WidthRequest = 10;
                            localP1.WidthRequest = 10;
                            empateP1.WidthRequest = 10;
                            empateP1.WidthRequest = 10;
                            visitanteP1.WidthRequest = 10;
                            visitanteP1.WidthRequest = 10;
                        }
                        if (matches >= 2)
                        {
                            localP2.WidthRequest = 10;
                            localP2.WidthRequest = 10;
                            empateP2.WidthRequest = 10;
                            empateP2.WidthRequest = 10;
                            visitanteP2.WidthRequest = 10;
                            visitanteP2.WidthRequest = 10;
                        }
                        if (matches >= 3)
                        {
                            localP3.WidthRequest = 10;
                            localP3.WidthRequest = 10;
                            empateP3.WidthRequest = 10;
                            empateP3.WidthRequest = 10;
                            visitanteP3.WidthRequest = 10;
                            visitanteP3.WidthRequest = 10;
                        }
                        if (matches >= 4)
                        {
                            localP4.WidthRequest = 10;
                            localP4.WidthRequest = 10;
                            empateP4.WidthRequest = 10;
                            empateP4.WidthRequest = 10;
                            visitanteP4.WidthRequest = 10;
                            visitanteP4.WidthRequest = 10;
                        }
                        // Same rule as in the wider branches: rows 5 to 8 shrink only at exactly 8
                        // matches, and their heights stay at 27.
                        if (matches == 8)
                        {
                            localP5.WidthRequest = 10;
                            localP5.WidthRequest = 10;
                            empateP5.WidthRequest = 10;
                            empateP5.WidthRequest = 10;
                            visitanteP5.WidthRequest = 10;
                            visitanteP5.WidthRequest = 10;
                            localP6.WidthRequest = 10;
                            localP6.WidthRequest = 10;
                            empateP6.WidthRequest = 10;
                            empateP6.WidthRequest = 10;
                            visitanteP6.WidthRequest = 10;
                            visitanteP6.WidthRequest = 10;
                            localP7.WidthRequest = 10;
                            localP7.WidthRequest = 10;
                            empateP7.WidthRequest = 10;
                            empateP7.WidthRequest = 10;
                            visitanteP7.WidthRequest = 10;
                            visitanteP7.WidthRequest = 10;
                            localP8.WidthRequest = 10;
                            localP8.WidthRequest = 10;
                            empateP8.WidthRequest = 10;
                            empateP8.WidthRequest = 10;
                            visitanteP8.WidthRequest = 10;
                            visitanteP8.WidthRequest = 10;

                        }
                    }
                }


            );
        }
    }
}
