/*
 * Builds in code a page where the user picks home, draw or away for eight matches fetched from a
 * service, then hands those picks to a popup. The constructor lays out every control and, only
 * when App.MachinePool is empty, fetches and deserializes the pool on a background task.
 * loadPoolsMachime then fills the eight hidden rows and reveals the panel on the main thread. Each
 * check image's tap handler keeps two lists in step, selectedResults and repechaje, so that each
 * match holds at most one pick. Saving requires a pick for every match, and removing clears
 * App.MachinePool and leaves the page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using belvivex.Controllers;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    /// <summary>
    /// Page state is shared by all handlers: uxPools is set once by the background load, and the
    /// two public pick lists are changed here by the 24 tap handlers, three per match row.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class PoolsMachine : ContentPage
    {
        /// <summary>
        /// TextDark colours every label, and Blue fills the coin, details, save and remove buttons.
        /// </summary>
        static readonly Color TextDark = Color.FromHex("#202020");
        static readonly Color Blue = Color.FromHex("#253EBA");

        Button btnGoBack;
        /// <summary>
        /// Visible from construction onward; the main-thread callback hides it again after a
        /// successful load.
        /// </summary>
        ActivityIndicator loader;
        /// <summary>
        /// Stays hidden until loadPoolsMachime has filled all eight rows, so a half-filled page is
        /// never shown.
        /// </summary>
        StackLayout stackLayout;
        Label lbNamePools;
        ButtonNormal btnCoins;
        Label lbResult;
        ButtonNormal btnDetail;
        StackLayout slPools;
        Label lbJornada;
        /// <summary>
        /// Suffixes 1 to 8 map to Machine indices 0 to 7: slP is the row container, lbL and lbV the
        /// home and away texts, ivL and ivV the logo images beside them, and the local, empate and
        /// visitante images the three tap targets of that row.
        /// </summary>
        StackLayout slP1, slP2, slP3, slP4, slP5, slP6, slP7, slP8;
        CircleImageNormal ivC1, ivC2, ivC3, ivC4, ivC5, ivC6, ivC7, ivC8;
        CachedImage ivL1, ivL2, ivL3, ivL4, ivL5, ivL6, ivL7, ivL8;
        AutoLabel lbL1, lbL2, lbL3, lbL4, lbL5, lbL6, lbL7, lbL8;
        Image localP1, localP2, localP3, localP4, localP5, localP6, localP7, localP8;
        Image empateP1, empateP2, empateP3, empateP4, empateP5, empateP6, empateP7, empateP8;
        Image visitanteP1, visitanteP2, visitanteP3, visitanteP4, visitanteP5, visitanteP6, visitanteP7, visitanteP8;
        AutoLabel lbV1, lbV2, lbV3, lbV4, lbV5, lbV6, lbV7, lbV8;
        CachedImage ivV1, ivV2, ivV3, ivV4, ivV5, ivV6, ivV7, ivV8;
        Button btnSave;
        Button btnRemove;

        /// <summary>
        /// Holds one (idMatch, outcome) tuple per picked match, where the outcome is "local",
        /// "empate" or "visitante". btnSave_Clicked checks that it has an entry for all eight match
        /// ids before passing it to the popup.
        /// </summary>
        public List<(int idMatch, string winner)> selectedResults = new List<(int idMatch, string winner)>();
        /// <summary>
        /// Runs parallel to selectedResults. For each pick it stores the match id, a team name and
        /// the same outcome string. The team name is HomeTeamName for home and draw picks and
        /// AwayTeamName for away picks. Handlers find entries by these exact values, so both lists
        /// must always change together.
        /// </summary>
        public List<(int idMatch, string winner1, string winner2)> repechaje = new List<(int idMatch, string winner1, string winner2)>();
        /// <summary>
        /// Written on the background task, then read on the main thread by loadPoolsMachime,
        /// btnSave_Clicked and every tap handler. The rows that raise those handlers stay hidden
        /// until it is set.
        /// </summary>
        Models.ModelPoolsMachine uxPools;
        /// <summary>
        /// Raw JSON returned by GetUxPools; it is deserialized into uxPools right after it arrives.
        /// </summary>
        string response;

        /// <summary>
        /// Builds the controls before anything else, because the load callbacks write to loader,
        /// the row fields and stackLayout.
        /// </summary>
        public PoolsMachine()
        {
            InitializeComponent();
            // Only an empty or null App.MachinePool starts the fetch. btnRemove_Clicked sets the
            // value back to null, so the next page built after a removal loads fresh data.
            string savedPool = App.MachinePool;
            Debug.WriteLine($"savedPool:: {savedPool}");
            if (string.IsNullOrEmpty(savedPool))
                Task.Run(async () =>
                {
                    // Only failures from the request and the deserialization land in this catch.
                    // The lambda posted with BeginInvokeOnMainThread runs after this block has
                    // moved on, so an exception inside loadPoolsMachime is not caught here.
                    try
                    {
                        // Control properties are changed through the main thread because this code
                        // runs on a thread-pool thread started by Task.Run.
                        Device.BeginInvokeOnMainThread(() => loader.IsVisible = true);
                        // Awaited on the background task, so the UI thread stays free while the
                        // request is in flight.
                        response = await ExecuteRequests.DataService.GetUxPools();
                        // Malformed JSON throws and sends control to the catch. A JSON null
                        // literal gives a null uxPools instead.
                        uxPools = JsonConvert.DeserializeObject<Models.ModelPoolsMachine>(response);
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Rows are filled before the loader is hidden, so the spinner stays up
                            // until the panel appears.
                            loadPoolsMachime();
                            loader.IsVisible = false;
                        });
                    }
                    catch (Exception ex)
                    {
                        // On failure the user is told and the page is popped, instead of an empty
                        // page staying open; the pop waits until the alert is dismissed.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await DisplayAlert("Aviso", "Hubo un problema al cargar los datos", "Aceptar");
                            await Navigation.PopAsync();
                        });
                    }
                });
        }

        /// <summary>
        /// Creates the whole visual tree in code. The title gets proportional bounds (0, 0, 1, 1)
        /// with all flags, so it fills the header and stays centred next to the back button, which
        /// is shown only on iOS. The 80-point coin button with radius 40 draws as a circle. Each of
        /// the eight rows is wired to the three handlers carrying its own number, and Save and
        /// Remove get their click handlers. The content panel starts hidden inside a ScrollView,
        /// below the header and the loader.
        /// </summary>
        void InitializeComponent()
        {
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
            var title = new Label
            {
                Text = "Juegas vs Maquina",
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                TextColor = TextDark,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            AbsoluteLayout.SetLayoutBounds(title, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(title, AbsoluteLayoutFlags.All);
            var header = new AbsoluteLayout();
            header.Children.Add(btnGoBack);
            header.Children.Add(title);

            loader = new ActivityIndicator { Color = Color.Red, IsRunning = true };

            lbNamePools = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                Text = "Quiniela",
                VerticalOptions = LayoutOptions.Center,
                TextColor = TextDark
            };
            btnCoins = new ButtonNormal
            {
                TextColor = Color.White,
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Button)),
                WidthRequest = 80,
                HeightRequest = 80,
                BorderWidth = 1,
                BorderRadius = 40,
                BorderColor = Blue,
                BackgroundColor = Blue
            };
            var namePanel = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Children = { lbNamePools, btnCoins }
            };

            lbResult = new Label
            {
                FontSize = 20,
                Text = "Resultado",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = TextDark
            };
            btnDetail = new ButtonNormal
            {
                Text = "Detalles ▼",
                TextColor = Color.White,
                BackgroundColor = Blue,
                HeightRequest = 35,
                IsVisible = false
            };

            lbJornada = new Label
            {
                FontSize = 25,
                Text = "Jornada ",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = TextDark
            };

            slP1 = CreateMatchRow(out ivC1, out ivL1, out lbL1, out localP1, out empateP1, out visitanteP1, out lbV1, out ivV1, localP1_CheckedChanged, empateP1_CheckedChanged, visitanteP1_CheckedChanged);
            slP2 = CreateMatchRow(out ivC2, out ivL2, out lbL2, out localP2, out empateP2, out visitanteP2, out lbV2, out ivV2, localP2_CheckedChanged, empateP2_CheckedChanged, visitanteP2_CheckedChanged);
            slP3 = CreateMatchRow(out ivC3, out ivL3, out lbL3, out localP3, out empateP3, out visitanteP3, out lbV3, out ivV3, localP3_CheckedChanged, empateP3_CheckedChanged, visitanteP3_CheckedChanged);
            slP4 = CreateMatchRow(out ivC4, out ivL4, out lbL4, out localP4, out empateP4, out visitanteP4, out lbV4, out ivV4, localP4_CheckedChanged, empateP4_CheckedChanged, visitanteP4_CheckedChanged);
            slP5 = CreateMatchRow(out ivC5, out ivL5, out lbL5, out localP5, out empateP5, out visitanteP5, out lbV5, out ivV5, localP5_CheckedChanged, empateP5_CheckedChanged, visitanteP5_CheckedChanged);
            slP6 = CreateMatchRow(out ivC6, out ivL6, out lbL6, out localP6, out empateP6, out visitanteP6, out lbV6, out ivV6, localP6_CheckedChanged, empateP6_CheckedChanged, visitanteP6_CheckedChanged);
            slP7 = CreateMatchRow(out ivC7, out ivL7, out lbL7, out localP7, out empateP7, out visitanteP7, out lbV7, out ivV7, localP7_CheckedChanged, empateP7_CheckedChanged, visitanteP7_CheckedChanged);
            slP8 = CreateMatchRow(out ivC8, out ivL8, out lbL8, out localP8, out empateP8, out visitanteP8, out lbV8, out ivV8, localP8_CheckedChanged, empateP8_CheckedChanged, visitanteP8_CheckedChanged);
            var matches = new StackLayout { Children = { slP1, slP2, slP3, slP4, slP5, slP6, slP7, slP8 } };

            btnSave = new Button
            {
                BackgroundColor = Blue,
                Text = "Guardar",
                HeightRequest = 55,
                TextColor = Color.White,
                FontSize = 25
            };
            btnSave.Clicked += btnSave_Clicked;
            btnRemove = new Button
            {
                Text = "Eliminar",
                BackgroundColor = Blue,
                HeightRequest = 55,
                TextColor = Color.White,
                FontSize = 25
            };
            btnRemove.Clicked += btnRemove_Clicked;

            slPools = new StackLayout
            {
                Children =
                {
                    lbJornada,
                    new FrameShadow { Padding = new Thickness(10), BackgroundColor = Color.White, Content = matches },
                    btnSave,
                    btnRemove
                }
            };

            stackLayout = new StackLayout
            {
                Spacing = 20,
                VerticalOptions = LayoutOptions.Center,
                IsVisible = false,
                Children = { namePanel, lbResult, btnDetail, slPools }
            };

            Content = new StackLayout
            {
                Padding = new Thickness(20),
                Children =
                {
                    header,
                    loader,
                    new ScrollView { IsClippedToBounds = true, Content = stackLayout }
                }
            };
        }

        /// <summary>
        /// Builds one match row and hands its controls back through out parameters, so the caller
        /// can store them in the numbered fields. The grid has a single 45-point row and six
        /// columns: ivC, home logo, home text, the three check images, away text and away logo.
        /// </summary>
        StackLayout CreateMatchRow(out CircleImageNormal ivC, out CachedImage ivL, out AutoLabel lbL, out Image local, out Image empate, out Image visitante, out AutoLabel lbV, out CachedImage ivV, EventHandler localTapped, EventHandler empateTapped, EventHandler visitanteTapped)
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(14) });
            // The star weights 18, 25, 25 and 18 sum to 86 and share whatever the fixed 14 and the
            // Auto column leave. With 258 points left, the columns get 54, 75, 75 and 54.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });

            // CenterAndExpand keeps the 14-point circle vertically centred in the 45-point row.
            ivC = new CircleImageNormal { VerticalOptions = LayoutOptions.CenterAndExpand, HeightRequest = 14, WidthRequest = 14 };
            // Each child is wrapped in its own StackLayout and placed at (column, row).
            grid.Children.Add(new StackLayout { Children = { ivC } }, 0, 0);

            ivL = CreateTeamImage();
            grid.Children.Add(new StackLayout { Children = { ivL } }, 1, 0);

            // Starts empty; loadPoolsMachime later puts either the home goals or the home team
            // name here.
            lbL = new AutoLabel { Text = "", TextColor = TextDark };
            grid.Children.Add(new StackLayout { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center, Children = { lbL } }, 2, 0);

            // Creation order sets the left-to-right order inside the Auto column: home, draw,
            // away, each calling the handler passed in for it.
            local = CreateCheckImage(localTapped);
            empate = CreateCheckImage(empateTapped);
            visitante = CreateCheckImage(visitanteTapped);
            grid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { local, empate, visitante } }, 3, 0);

            // Filled by loadPoolsMachime with the away goals or the away team name.
            lbV = new AutoLabel { TextColor = TextDark };
            grid.Children.Add(new StackLayout { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center, Children = { lbV } }, 4, 0);

            ivV = CreateTeamImage();
            grid.Children.Add(new StackLayout { Children = { ivV } }, 5, 0);

            // Returned hidden; loadPoolsMachime reveals each row only after filling it.
            return new StackLayout { IsVisible = false, Children = { grid } };
        }

        /// <summary>
        /// Makes a 45-point logo drawn through a circle transformation. AspectFill crops a
        /// non-square source rather than letterboxing it.
        /// </summary>
        static CachedImage CreateTeamImage()
        {
            var image = new CachedImage { Aspect = Aspect.AspectFill, WidthRequest = 45, HeightRequest = 45 };
            // The border size is chosen per platform: 60 on iOS, 30 on Android and 0 on any other.
            image.Transformations.Add(new CircleTransformation
            {
                BorderHexColor = "#253eba",
                BorderSize = Device.RuntimePlatform == Device.iOS ? 60 : Device.RuntimePlatform == Device.Android ? 30 : 0
            });
            return image;
        }

        /// <summary>
        /// Makes a 27-point tappable image that starts as Unchecked.png. The handlers later change
        /// its state with SetChecked.
        /// </summary>
        static Image CreateCheckImage(EventHandler tapped)
        {
            var image = new Image { Source = "Unchecked.png", WidthRequest = 27, HeightRequest = 27 };
            // A tap gesture, not a checkbox, raises the handler, so tapping the image is the only
            // way to change a pick.
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            image.GestureRecognizers.Add(tap);
            return image;
        }

        /// <summary>
        /// Copies the deserialized pool into the eight prepared rows, one block per Machine index
        /// from 0 to 7, revealing each row and then the whole panel. It must run on the main
        /// thread, as the constructor arranges. It reads fixed indices with no count check, so
        /// Machine must hold at least eight entries. Otherwise the first missing index throws, the
        /// rows already filled stay visible and the panel stays hidden.
        /// </summary>
        void loadPoolsMachime()
        {
            // Replaces the "Quiniela" placeholder set in InitializeComponent; btnSave_Clicked
            // later reads this text back for the popup.
            lbNamePools.Text = uxPools.D.PoolName;
            // For a MatchWeek of 12 the label reads "Jornada 12".
            lbJornada.Text = $"Jornada {uxPools.D.MatchWeek.ToString()}";
            // new Uri throws on a null or relative string, so each image URL must be absolute.
            // TimeSpan(12, 3, 0, 0) gives the image cache a validity of 12 days and 3 hours.
            ivL1.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[0].Match.F.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            // One PercentTransformation is added per entry of Match.T, each carrying that entry's
            // possession value. With two entries, the home logo gets two transformations.
            foreach (var x in uxPools.D.Machine[0].Match.T)
            {
                ivL1.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.Clockwise
                });
            }
            // A non-null MatchResult switches both texts of the row from team names to goal
            // counts. The handlers colour these labels whichever of the two they show.
            if (uxPools.D.Machine[0].MatchResult != null)
            {
                lbL1.Text = uxPools.D.Machine[0].MatchResult.HomeGoals.ToString();
                lbV1.Text = uxPools.D.Machine[0].MatchResult.AwayGoals.ToString();
            }
            else
            {
                lbL1.Text = uxPools.D.Machine[0].Match.HomeTeamName;
                lbV1.Text = uxPools.D.Machine[0].Match.AwayTeamName;
            }
            // The away logo takes its URL from Match.A, where the home logo used Match.F, and uses
            // the same 12-day-3-hour cache.
            ivV1.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[0].Match.A.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            // Uses the same Match.T values as the home logo, but with CounterClockwise instead of
            // Clockwise.
            foreach (var x in uxPools.D.Machine[0].Match.T)
            {
                ivV1.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.CounterClockwise
                });
            }
            // Shown only after its logos and texts are set.
            slP1.IsVisible = true;

            // Row 2 repeats the same steps for Machine[1]. Each block reads only its own index, so
            // any change to the row handling has to be made in all eight blocks.
            ivL2.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[1].Match.F.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[1].Match.T)
            {
                ivL2.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.Clockwise
                });
            }
            if (uxPools.D.Machine[1].MatchResult != null)
            {
                lbL2.Text = uxPools.D.Machine[1].MatchResult.HomeGoals.ToString();
                lbV2.Text = uxPools.D.Machine[1].MatchResult.AwayGoals.ToString();
            }
            else
            {
                lbL2.Text = uxPools.D.Machine[1].Match.HomeTeamName;
                lbV2.Text = uxPools.D.Machine[1].Match.AwayTeamName;
            }
            ivV2.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[1].Match.A.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[1].Match.T)
            {
                ivV2.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.CounterClockwise
                });
            }
            slP2.IsVisible = true;

            // Machine[2] fills row 3. Transformations.Add appends to the list the image already
            // holds, so running this method twice on one page would stack a second set.
            ivL3.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[2].Match.F.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[2].Match.T)
            {
                ivL3.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.Clockwise
                });
            }
            if (uxPools.D.Machine[2].MatchResult != null)
            {
                lbL3.Text = uxPools.D.Machine[2].MatchResult.HomeGoals.ToString();
                lbV3.Text = uxPools.D.Machine[2].MatchResult.AwayGoals.ToString();
            }
            else
            {
                lbL3.Text = uxPools.D.Machine[2].Match.HomeTeamName;
                lbV3.Text = uxPools.D.Machine[2].Match.AwayTeamName;
            }
            ivV3.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[2].Match.A.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[2].Match.T)
            {
                ivV3.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.CounterClockwise
                });
            }
            slP3.IsVisible = true;

            // Machine[3] fills row 4. The image Source is replaced outright, unlike the
            // transformations, which accumulate.
            ivL4.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[3].Match.F.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[3].Match.T)
            {
                ivL4.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.Clockwise
                });
            }
            if (uxPools.D.Machine[3].MatchResult != null)
            {
                lbL4.Text = uxPools.D.Machine[3].MatchResult.HomeGoals.ToString();
                lbV4.Text = uxPools.D.Machine[3].MatchResult.AwayGoals.ToString();
            }
            else
            {
                lbL4.Text = uxPools.D.Machine[3].Match.HomeTeamName;
                lbV4.Text = uxPools.D.Machine[3].Match.AwayTeamName;
            }
            ivV4.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[3].Match.A.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[3].Match.T)
            {
                ivV4.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.CounterClockwise
                });
            }
            slP4.IsVisible = true;

            // Machine[4] fills row 5; as in every block, the row number is one higher than the
            // Machine index.
            ivL5.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[4].Match.F.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[4].Match.T)
            {
                ivL5.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.Clockwise
                });
            }
            if (uxPools.D.Machine[4].MatchResult != null)
            {
                lbL5.Text = uxPools.D.Machine[4].MatchResult.HomeGoals.ToString();
                lbV5.Text = uxPools.D.Machine[4].MatchResult.AwayGoals.ToString();
            }
            else
            {
                lbL5.Text = uxPools.D.Machine[4].Match.HomeTeamName;
                lbV5.Text = uxPools.D.Machine[4].Match.AwayTeamName;
            }
            ivV5.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[4].Match.A.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[4].Match.T)
            {
                ivV5.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.CounterClockwise
                });
            }
            slP5.IsVisible = true;

            // Machine[5] fills row 6. The MatchResult check is made per match, so finished and
            // pending matches can appear side by side.
            ivL6.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[5].Match.F.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[5].Match.T)
            {
                ivL6.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.Clockwise
                });
            }
            // Here a finished match shows its goals, for example "2" and "1", in place of the two
            // team names.
            if (uxPools.D.Machine[5].MatchResult != null)
            {
                lbL6.Text = uxPools.D.Machine[5].MatchResult.HomeGoals.ToString();
                lbV6.Text = uxPools.D.Machine[5].MatchResult.AwayGoals.ToString();
            }
            else
            {
                lbL6.Text = uxPools.D.Machine[5].Match.HomeTeamName;
                lbV6.Text = uxPools.D.Machine[5].Match.AwayTeamName;
            }
            ivV6.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[5].Match.A.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[5].Match.T)
            {
                ivV6.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.CounterClockwise
                });
            }
            slP6.IsVisible = true;

            // Machine[6] fills row 7, following the same order: home logo, texts, away logo, then
            // visibility.
            ivL7.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[6].Match.F.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[6].Match.T)
            {
                ivL7.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.Clockwise
                });
            }
            if (uxPools.D.Machine[6].MatchResult != null)
            {
                lbL7.Text = uxPools.D.Machine[6].MatchResult.HomeGoals.ToString();
                lbV7.Text = uxPools.D.Machine[6].MatchResult.AwayGoals.ToString();
            }
            else
            {
                lbL7.Text = uxPools.D.Machine[6].Match.HomeTeamName;
                lbV7.Text = uxPools.D.Machine[6].Match.AwayTeamName;
            }
            ivV7.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[6].Match.A.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[6].Match.T)
            {
                ivV7.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.CounterClockwise
                });
            }
            slP7.IsVisible = true;

            // Machine[7] fills the last row; entries past index 7 are never read, so a ninth match
            // would not be shown.
            ivL8.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[7].Match.F.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[7].Match.T)
            {
                ivL8.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.Clockwise
                });
            }
            if (uxPools.D.Machine[7].MatchResult != null)
            {
                lbL8.Text = uxPools.D.Machine[7].MatchResult.HomeGoals.ToString();
                lbV8.Text = uxPools.D.Machine[7].MatchResult.AwayGoals.ToString();
            }
            else
            {
                lbL8.Text = uxPools.D.Machine[7].Match.HomeTeamName;
                lbV8.Text = uxPools.D.Machine[7].Match.AwayTeamName;
            }
            ivV8.Source = new UriImageSource
            {
                Uri = new Uri(uxPools.D.Machine[7].Match.A.L.Img),
                CachingEnabled = true,
                CacheValidity = new TimeSpan(12, 3, 0, 0)
            };
            foreach (var x in uxPools.D.Machine[7].Match.T)
            {
                ivV8.Transformations.Add(new PercentTransformation()
                {
                    Value = x.StatsTeam.Possession,
                    TransformationType = TransformationType.CounterClockwise
                });
            }
            slP8.IsVisible = true;
            // The panel appears only after all eight blocks succeed; an exception in any block
            // leaves it hidden.
            stackLayout.IsVisible = true;
        }

        /// <summary>
        /// Checks that every one of the eight matches has a pick, then opens the confirmation popup
        /// with the picks. A pick of any outcome counts, because each check matches on idMatch
        /// alone. For example, with picks for Machine[0] to Machine[6] but none for Machine[7], the
        /// first seven checks pass and the eighth shows the alert and returns.
        /// </summary>
        void btnSave_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Checks run in Machine order and stop at the first match without a pick, so at
                // most one alert appears per tap.
                if (!selectedResults.Any(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch))
                {
                    // The alert task is not awaited, so the method returns at once while the
                    // dialog is still showing.
                    DisplayAlert("Aviso", "Debes de seleccionar un resultado por juego", "Aceptar");
                    return;
                }
                if (!selectedResults.Any(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch))
                {
                    DisplayAlert("Aviso", "Debes de seleccionar un resultado por juego", "Aceptar");
                    return;
                }
                if (!selectedResults.Any(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch))
                {
                    DisplayAlert("Aviso", "Debes de seleccionar un resultado por juego", "Aceptar");
                    return;
                }
                if (!selectedResults.Any(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch))
                {
                    DisplayAlert("Aviso", "Debes de seleccionar un resultado por juego", "Aceptar");
                    return;
                }
                if (!selectedResults.Any(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch))
                {
                    DisplayAlert("Aviso", "Debes de seleccionar un resultado por juego", "Aceptar");
                    return;
                }
                if (!selectedResults.Any(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch))
                {
                    DisplayAlert("Aviso", "Debes de seleccionar un resultado por juego", "Aceptar");
                    return;
                }
                if (!selectedResults.Any(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch))
                {
                    DisplayAlert("Aviso", "Debes de seleccionar un resultado por juego", "Aceptar");
                    return;
                }
                if (!selectedResults.Any(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch))
                {
                    DisplayAlert("Aviso", "Debes de seleccionar un resultado por juego", "Aceptar");
                    return;
                }
                // The button is disabled before the popup is pushed, so a further tap cannot raise
                // Clicked and open a second popup.
                Device.BeginInvokeOnMainThread(() =>
                {
                    btnSave.IsEnabled = false;
                    PopupPoolsMachine popup = new PopupPoolsMachine();
                    // The popup gets the pick list, the pool name as currently shown in
                    // lbNamePools, and the MatchWeek from uxPools.
                    popup.selectedResults = selectedResults;
                    popup.NamePool = lbNamePools.Text;
                    popup.MatchWeek = uxPools.D.MatchWeek;
                    Navigation.PushPopupAsync(popup);
                });

            }
            catch (Exception ex)
            {
                // Any exception, such as one from a null uxPools, is only written to the debug
                // output as JSON; no alert is shown.
                Debug.WriteLine($"error Save:: {JsonConvert.SerializeObject(ex)}");
            }
        }

        /// <summary>
        /// Asks for confirmation first. DisplayAlert with two buttons returns true for "Aceptar",
        /// and only then is the stored pool cleared and the page popped. Cancelling leaves both the
        /// stored value and the page as they are.
        /// </summary>
        async void btnRemove_Clicked(object sender, EventArgs e)
        {
            if (await DisplayAlert("Aviso", "Deseas eliminar el pol de la máquina?", "Aceptar", "Cancelar"))
            {
                // Clearing it makes the constructor's empty check pass, so a newly built page
                // fetches the pool again.
                App.MachinePool = null;
                await Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Tap handler for the home image of row 1 (Machine[0]). It toggles: a second tap on an
        /// active home pick clears it, and otherwise any draw or away pick for the match is
        /// replaced by a home pick. For a match with IdMatch 17 and empty lists, one tap gives
        /// selectedResults [(17, "local")] and repechaje [(17, HomeTeamName, "local")]. A second
        /// tap removes both entries.
        /// </summary>
        void localP1_CheckedChanged(object sender, EventArgs e)
        {
            // Exactly one home entry for this match means the home pick is active, so this branch
            // undoes it.
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch && r.winner2 == "local") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch);
                // FirstOrDefault matched on the id alone, which finds the home entry because a
                // match holds at most one entry. Value tuples compare by value, so Remove drops
                // the element equal to those three values.
                repechaje.Remove((idMatch, winner1, winner2));
                // The outcome string is written out rather than read back, because only the home
                // pick can be active on this path.
                selectedResults.Remove((idMatch, "local"));
                localP1.SetChecked(false);
                // Both texts are set to black, whichever one was red.
                lbL1.TextColor = Color.Black;
                lbV1.TextColor = Color.Black;
            }
            else
            {
                // Switching from away: the away tuple leaves both lists and the away image is
                // unchecked before the home pick is added, keeping one pick per match.
                if (selectedResults.Contains((uxPools.D.Machine[0].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP1.SetChecked(false);
                    // Looks up the away entry by id, AwayTeamName and "visitante". FindIndex
                    // returns -1 when no such entry exists, and indexing with -1 throws, so
                    // repechaje must hold this tuple whenever selectedResults holds the away pick.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch && r.winner1 == uxPools.D.Machine[0].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[0].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch);
                    // Switching from a draw removes the draw pick the same way in selectedResults.
                    // In repechaje, RemoveAll matches on the id and "empate" only, so the team
                    // name stored with the draw plays no part.
                    selectedResults.Remove((idMatch, "empate"));
                    empateP1.SetChecked(false);
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch && r.winner2 == "empate");
                }
                // The new entry stores HomeTeamName as its team, the exact value the draw and away
                // handlers search for when they replace this pick.
                repechaje.Add((uxPools.D.Machine[0].Match.IdMatch, uxPools.D.Machine[0].Match.HomeTeamName, "local"));
                selectedResults.Add((uxPools.D.Machine[0].Match.IdMatch, "local"));
                // Red marks the picked side. The away text is reset in case a previous away pick
                // left it red.
                lbL1.TextColor = Color.Red;
                lbV1.TextColor = Color.Black;
                localP1.SetChecked(true);
            }
        }

        /// <summary>
        /// Draw image of row 1 (Machine[0]). It uses the same toggle as the home handler, but a
        /// switch clears either a home or an away pick, each found by its team name. The draw entry
        /// itself stores HomeTeamName, and neither text turns red for a draw.
        /// </summary>
        void empateP1_CheckedChanged(object sender, EventArgs e)
        {
            // A draw is active exactly when one "empate" entry exists for this match id.
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch && r.winner2 == "empate") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "empate"));
                empateP1.SetChecked(false);
                lbL1.TextColor = Color.Black;
                lbV1.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[0].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP1.SetChecked(false);
                    // The home entry is found by HomeTeamName, the value localP1_CheckedChanged
                    // stored with it.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch && r.winner1 == uxPools.D.Machine[0].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[0].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP1.SetChecked(false);
                    // The away entry is found by AwayTeamName; a missing entry gives index -1 and
                    // the indexer throws.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch && r.winner1 == uxPools.D.Machine[0].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                // The draw entry reuses HomeTeamName as its team value. The home and away handlers
                // remove draw entries by outcome only, so this name is never used for a lookup.
                repechaje.Add((uxPools.D.Machine[0].Match.IdMatch, uxPools.D.Machine[0].Match.HomeTeamName, "empate"));
                selectedResults.Add((uxPools.D.Machine[0].Match.IdMatch, "empate"));
                // Both texts turn black, since a draw has no winning side to highlight.
                lbL1.TextColor = Color.Black;
                lbV1.TextColor = Color.Black;
                empateP1.SetChecked(true);
            }
        }

        /// <summary>
        /// Away image of row 1 (Machine[0]); it mirrors the home handler with the sides swapped.
        /// Continuing IdMatch 17 with a home pick active, one tap removes (17, "local") and (17,
        /// HomeTeamName, "local"). It then adds (17, "visitante") and (17, AwayTeamName,
        /// "visitante"), and lbV1 turns red.
        /// </summary>
        void visitanteP1_CheckedChanged(object sender, EventArgs e)
        {
            // Checks the away outcome only, so an active home or draw pick falls through to the
            // switch branch below.
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch && r.winner2 == "visitante") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "visitante"));
                visitanteP1.SetChecked(false);
                lbL1.TextColor = Color.Black;
                lbV1.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[0].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP1.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch && r.winner1 == uxPools.D.Machine[0].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[0].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP1.SetChecked(false);
                    // The draw entry is cleared by id and outcome, with no index lookup that could
                    // fail.
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[0].Match.IdMatch && r.winner2 == "empate");
                }
                // AwayTeamName is the team value the home and draw handlers look for when they
                // replace this pick.
                repechaje.Add((uxPools.D.Machine[0].Match.IdMatch, uxPools.D.Machine[0].Match.AwayTeamName, "visitante"));
                selectedResults.Add((uxPools.D.Machine[0].Match.IdMatch, "visitante"));
                lbV1.TextColor = Color.Red;
                lbL1.TextColor = Color.Black;
                visitanteP1.SetChecked(true);
            }
        }

        /// <summary>
        /// Home image of row 2, bound to Machine[1]. It runs the same toggle and replacement steps
        /// as the row-1 home handler on lbL2, lbV2 and the row-2 images.
        /// </summary>
        void localP2_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch && r.winner2 == "local") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "local"));
                localP2.SetChecked(false);
                lbL2.TextColor = Color.Black;
                lbV2.TextColor = Color.Black;
            }
            else
            {
                // The else-if clears at most one earlier pick per tap, which is enough because a
                // match never carries two picks at once.
                if (selectedResults.Contains((uxPools.D.Machine[1].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP2.SetChecked(false);
                    // Relies on the away tuple that visitanteP2_CheckedChanged added; without it
                    // the index is -1 and the next line throws.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch && r.winner1 == uxPools.D.Machine[1].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[1].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP2.SetChecked(false);
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch && r.winner2 == "empate");
                }
                // Once every row has a pick, each list holds eight entries, one per match id.
                repechaje.Add((uxPools.D.Machine[1].Match.IdMatch, uxPools.D.Machine[1].Match.HomeTeamName, "local"));
                selectedResults.Add((uxPools.D.Machine[1].Match.IdMatch, "local"));
                lbL2.TextColor = Color.Red;
                lbV2.TextColor = Color.Black;
                localP2.SetChecked(true);
            }
        }

        /// <summary>
        /// Draw image of row 2 (Machine[1]); it mirrors the row-1 draw handler.
        /// </summary>
        void empateP2_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch && r.winner2 == "empate") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                // Removing only (id, "empate") leaves the picks of the other seven matches
                // untouched.
                selectedResults.Remove((idMatch, "empate"));
                empateP2.SetChecked(false);
                lbL2.TextColor = Color.Black;
                lbV2.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[1].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP2.SetChecked(false);
                    // The home entry is found by the HomeTeamName of Machine[1], the value
                    // localP2_CheckedChanged stored.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch && r.winner1 == uxPools.D.Machine[1].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[1].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP2.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch && r.winner1 == uxPools.D.Machine[1].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                // Two taps on different images of this row leave exactly one tuple for the match
                // in each list.
                repechaje.Add((uxPools.D.Machine[1].Match.IdMatch, uxPools.D.Machine[1].Match.HomeTeamName, "empate"));
                selectedResults.Add((uxPools.D.Machine[1].Match.IdMatch, "empate"));
                lbL2.TextColor = Color.Black;
                lbV2.TextColor = Color.Black;
                empateP2.SetChecked(true);
            }
        }

        /// <summary>
        /// Away image of row 2 (Machine[1]); it mirrors the row-1 away handler.
        /// </summary>
        void visitanteP2_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch && r.winner2 == "visitante") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "visitante"));
                // Deselecting leaves match 2 without a pick, so btnSave_Clicked rejects the save
                // until one of its three images is tapped again.
                visitanteP2.SetChecked(false);
                lbL2.TextColor = Color.Black;
                lbV2.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[1].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP2.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch && r.winner1 == uxPools.D.Machine[1].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[1].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP2.SetChecked(false);
                    // RemoveAll cannot throw on a missing entry, unlike the FindIndex path used
                    // for home and away picks.
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[1].Match.IdMatch && r.winner2 == "empate");
                }
                repechaje.Add((uxPools.D.Machine[1].Match.IdMatch, uxPools.D.Machine[1].Match.AwayTeamName, "visitante"));
                selectedResults.Add((uxPools.D.Machine[1].Match.IdMatch, "visitante"));
                lbV2.TextColor = Color.Red;
                lbL2.TextColor = Color.Black;
                visitanteP2.SetChecked(true);
            }
        }

        /// <summary>
        /// Home image of row 3 (Machine[2]). Every access goes through uxPools.D.Machine[2] on each
        /// tap rather than a cached id.
        /// </summary>
        void localP3_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch && r.winner2 == "local") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "local"));
                localP3.SetChecked(false);
                lbL3.TextColor = Color.Black;
                lbV3.TextColor = Color.Black;
            }
            else
            {
                // Contains compares the whole tuple by value, so only an away pick for this exact
                // match id triggers the switch.
                if (selectedResults.Contains((uxPools.D.Machine[2].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    // The old image is unchecked here and the new one is checked at the end,
                    // leaving one checked image in the row.
                    visitanteP3.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch && r.winner1 == uxPools.D.Machine[2].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[2].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP3.SetChecked(false);
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch && r.winner2 == "empate");
                }
                // HomeTeamName of Machine[2] becomes the team value of the new home entry.
                repechaje.Add((uxPools.D.Machine[2].Match.IdMatch, uxPools.D.Machine[2].Match.HomeTeamName, "local"));
                selectedResults.Add((uxPools.D.Machine[2].Match.IdMatch, "local"));
                lbL3.TextColor = Color.Red;
                lbV3.TextColor = Color.Black;
                localP3.SetChecked(true);
            }
        }

        /// <summary>
        /// Draw image of row 3 (Machine[2]). Its two switch branches differ only in side, team name
        /// and image.
        /// </summary>
        void empateP3_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch && r.winner2 == "empate") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "empate"));
                empateP3.SetChecked(false);
                lbL3.TextColor = Color.Black;
                lbV3.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[2].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch);
                    // The home pick leaves selectedResults before its repechaje twin is looked up;
                    // both lookups use the same match id.
                    selectedResults.Remove((idMatch, "local"));
                    localP3.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch && r.winner1 == uxPools.D.Machine[2].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[2].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP3.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch && r.winner1 == uxPools.D.Machine[2].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                repechaje.Add((uxPools.D.Machine[2].Match.IdMatch, uxPools.D.Machine[2].Match.HomeTeamName, "empate"));
                selectedResults.Add((uxPools.D.Machine[2].Match.IdMatch, "empate"));
                // Both texts go black, which also clears a red left by an earlier home or away
                // pick.
                lbL3.TextColor = Color.Black;
                lbV3.TextColor = Color.Black;
                empateP3.SetChecked(true);
            }
        }

        /// <summary>
        /// Away image of row 3 (Machine[2]); it mirrors the row-1 away handler.
        /// </summary>
        void visitanteP3_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch && r.winner2 == "visitante") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "visitante"));
                visitanteP3.SetChecked(false);
                lbL3.TextColor = Color.Black;
                lbV3.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[2].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP3.SetChecked(false);
                    // The home entry must still carry the HomeTeamName of Machine[2], or FindIndex
                    // yields -1.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch && r.winner1 == uxPools.D.Machine[2].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[2].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP3.SetChecked(false);
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[2].Match.IdMatch && r.winner2 == "empate");
                }
                repechaje.Add((uxPools.D.Machine[2].Match.IdMatch, uxPools.D.Machine[2].Match.AwayTeamName, "visitante"));
                selectedResults.Add((uxPools.D.Machine[2].Match.IdMatch, "visitante"));
                // Colours follow the pick whether the label shows a team name or, for a finished
                // match, its goal count.
                lbV3.TextColor = Color.Red;
                lbL3.TextColor = Color.Black;
                visitanteP3.SetChecked(true);
            }
        }

        /// <summary>
        /// Home image of row 4 (Machine[3]); same toggle as the other home handlers.
        /// </summary>
        void localP4_CheckedChanged(object sender, EventArgs e)
        {
            // The check matches on id and outcome only, so any single home entry for this match
            // counts, whatever team name it carries.
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch && r.winner2 == "local") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "local"));
                localP4.SetChecked(false);
                lbL4.TextColor = Color.Black;
                lbV4.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[3].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP4.SetChecked(false);
                    // Finds the away tuple stored for Machine[3]; the list position it returns is
                    // used once, then discarded.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch && r.winner1 == uxPools.D.Machine[3].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[3].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP4.SetChecked(false);
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch && r.winner2 == "empate");
                }
                // The home entry for Machine[3] is appended at the end of repechaje, so list order
                // reflects tap order, not row order.
                repechaje.Add((uxPools.D.Machine[3].Match.IdMatch, uxPools.D.Machine[3].Match.HomeTeamName, "local"));
                selectedResults.Add((uxPools.D.Machine[3].Match.IdMatch, "local"));
                lbL4.TextColor = Color.Red;
                lbV4.TextColor = Color.Black;
                localP4.SetChecked(true);
            }
        }

        /// <summary>
        /// Draw image of row 4 (Machine[3]). Tapping an active draw clears it, the same toggle rule
        /// as the home and away images.
        /// </summary>
        void empateP4_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch && r.winner2 == "empate") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "empate"));
                empateP4.SetChecked(false);
                lbL4.TextColor = Color.Black;
                lbV4.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[3].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP4.SetChecked(false);
                    // Switching from home: the HomeTeamName search matches the tuple
                    // localP4_CheckedChanged added.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch && r.winner1 == uxPools.D.Machine[3].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[3].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP4.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch && r.winner1 == uxPools.D.Machine[3].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                // A draw stores HomeTeamName too, so in repechaje the outcome string, not the
                // team, tells a draw from a home pick.
                repechaje.Add((uxPools.D.Machine[3].Match.IdMatch, uxPools.D.Machine[3].Match.HomeTeamName, "empate"));
                selectedResults.Add((uxPools.D.Machine[3].Match.IdMatch, "empate"));
                lbL4.TextColor = Color.Black;
                lbV4.TextColor = Color.Black;
                empateP4.SetChecked(true);
            }
        }

        /// <summary>
        /// Away image of row 4 (Machine[3]); it mirrors the other away handlers.
        /// </summary>
        void visitanteP4_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch && r.winner2 == "visitante") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "visitante"));
                visitanteP4.SetChecked(false);
                lbL4.TextColor = Color.Black;
                lbV4.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[3].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP4.SetChecked(false);
                    // Searches with HomeTeamName and "local", the pair stored when the home pick
                    // was made.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch && r.winner1 == uxPools.D.Machine[3].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[3].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP4.SetChecked(false);
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[3].Match.IdMatch && r.winner2 == "empate");
                }
                // The away entry for Machine[3] is what the home and draw handlers of this row
                // look up by AwayTeamName.
                repechaje.Add((uxPools.D.Machine[3].Match.IdMatch, uxPools.D.Machine[3].Match.AwayTeamName, "visitante"));
                selectedResults.Add((uxPools.D.Machine[3].Match.IdMatch, "visitante"));
                lbV4.TextColor = Color.Red;
                lbL4.TextColor = Color.Black;
                visitanteP4.SetChecked(true);
            }
        }

        /// <summary>
        /// Home image of row 5 (Machine[4]).
        /// </summary>
        void localP5_CheckedChanged(object sender, EventArgs e)
        {
            // A tap on an active home pick takes this branch; any other state leads to the switch
            // below.
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch && r.winner2 == "local") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "local"));
                localP5.SetChecked(false);
                lbL5.TextColor = Color.Black;
                lbV5.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[4].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP5.SetChecked(false);
                    // A missing away tuple here makes the following indexer throw, so the two
                    // lists must stay paired.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch && r.winner1 == uxPools.D.Machine[4].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[4].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP5.SetChecked(false);
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch && r.winner2 == "empate");
                }
                repechaje.Add((uxPools.D.Machine[4].Match.IdMatch, uxPools.D.Machine[4].Match.HomeTeamName, "local"));
                selectedResults.Add((uxPools.D.Machine[4].Match.IdMatch, "local"));
                // lbL5 turns red even when it shows the home goal count instead of a team name.
                lbL5.TextColor = Color.Red;
                lbV5.TextColor = Color.Black;
                localP5.SetChecked(true);
            }
        }

        /// <summary>
        /// Draw image of row 5 (Machine[4]).
        /// </summary>
        void empateP5_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch && r.winner2 == "empate") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "empate"));
                empateP5.SetChecked(false);
                lbL5.TextColor = Color.Black;
                lbV5.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[4].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP5.SetChecked(false);
                    // The home entry is located with the full three-value match before removal.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch && r.winner1 == uxPools.D.Machine[4].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[4].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP5.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch && r.winner1 == uxPools.D.Machine[4].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                // One draw tuple per match in each list, as for every other outcome.
                repechaje.Add((uxPools.D.Machine[4].Match.IdMatch, uxPools.D.Machine[4].Match.HomeTeamName, "empate"));
                selectedResults.Add((uxPools.D.Machine[4].Match.IdMatch, "empate"));
                lbL5.TextColor = Color.Black;
                lbV5.TextColor = Color.Black;
                empateP5.SetChecked(true);
            }
        }

        /// <summary>
        /// Away image of row 5 (Machine[4]).
        /// </summary>
        void visitanteP5_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch && r.winner2 == "visitante") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "visitante"));
                // After this, no image of row 5 is checked and neither text is red.
                visitanteP5.SetChecked(false);
                lbL5.TextColor = Color.Black;
                lbV5.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[4].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP5.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch && r.winner1 == uxPools.D.Machine[4].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[4].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP5.SetChecked(false);
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[4].Match.IdMatch && r.winner2 == "empate");
                }
                // Replaces whatever pick the match had, so each list still holds one entry for
                // Machine[4].
                repechaje.Add((uxPools.D.Machine[4].Match.IdMatch, uxPools.D.Machine[4].Match.AwayTeamName, "visitante"));
                selectedResults.Add((uxPools.D.Machine[4].Match.IdMatch, "visitante"));
                lbV5.TextColor = Color.Red;
                lbL5.TextColor = Color.Black;
                visitanteP5.SetChecked(true);
            }
        }

        /// <summary>
        /// Home image of row 6 (Machine[5]).
        /// </summary>
        void localP6_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch && r.winner2 == "local") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "local"));
                localP6.SetChecked(false);
                lbL6.TextColor = Color.Black;
                lbV6.TextColor = Color.Black;
            }
            else
            {
                // Only an away or a draw pick can be active when this branch is reached, since the
                // home case was handled above.
                if (selectedResults.Contains((uxPools.D.Machine[5].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP6.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch && r.winner1 == uxPools.D.Machine[5].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[5].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP6.SetChecked(false);
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch && r.winner2 == "empate");
                }
                // The new home pick is recorded in both lists before its image is checked.
                repechaje.Add((uxPools.D.Machine[5].Match.IdMatch, uxPools.D.Machine[5].Match.HomeTeamName, "local"));
                selectedResults.Add((uxPools.D.Machine[5].Match.IdMatch, "local"));
                lbL6.TextColor = Color.Red;
                lbV6.TextColor = Color.Black;
                localP6.SetChecked(true);
            }
        }

        /// <summary>
        /// Draw image of row 6 (Machine[5]).
        /// </summary>
        void empateP6_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch && r.winner2 == "empate") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "empate"));
                empateP6.SetChecked(false);
                lbL6.TextColor = Color.Black;
                lbV6.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[5].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP6.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch && r.winner1 == uxPools.D.Machine[5].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[5].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP6.SetChecked(false);
                    // The away tuple for Machine[5] must exist whenever its selectedResults twin
                    // does.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch && r.winner1 == uxPools.D.Machine[5].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                // Adds the draw for Machine[5] with HomeTeamName, like every draw entry.
                repechaje.Add((uxPools.D.Machine[5].Match.IdMatch, uxPools.D.Machine[5].Match.HomeTeamName, "empate"));
                selectedResults.Add((uxPools.D.Machine[5].Match.IdMatch, "empate"));
                lbL6.TextColor = Color.Black;
                lbV6.TextColor = Color.Black;
                empateP6.SetChecked(true);
            }
        }

        /// <summary>
        /// Away image of row 6 (Machine[5]).
        /// </summary>
        void visitanteP6_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch && r.winner2 == "visitante") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "visitante"));
                visitanteP6.SetChecked(false);
                lbL6.TextColor = Color.Black;
                lbV6.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[5].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP6.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch && r.winner1 == uxPools.D.Machine[5].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[5].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP6.SetChecked(false);
                    // Draw entries for this match are removed by outcome, regardless of the team
                    // name stored with them.
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[5].Match.IdMatch && r.winner2 == "empate");
                }
                repechaje.Add((uxPools.D.Machine[5].Match.IdMatch, uxPools.D.Machine[5].Match.AwayTeamName, "visitante"));
                selectedResults.Add((uxPools.D.Machine[5].Match.IdMatch, "visitante"));
                // Only lbV6 is red after an away pick; lbL6 is forced back to black.
                lbV6.TextColor = Color.Red;
                lbL6.TextColor = Color.Black;
                visitanteP6.SetChecked(true);
            }
        }

        /// <summary>
        /// Home image of row 7 (Machine[6]).
        /// </summary>
        void localP7_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch && r.winner2 == "local") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch);
                // Removes the entry FirstOrDefault found, which is the home entry while a match
                // holds a single pick.
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "local"));
                localP7.SetChecked(false);
                lbL7.TextColor = Color.Black;
                lbV7.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[6].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP7.SetChecked(false);
                    // Finds the away tuple for Machine[6] by its team and outcome before removal.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch && r.winner1 == uxPools.D.Machine[6].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[6].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP7.SetChecked(false);
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch && r.winner2 == "empate");
                }
                // The home entry for Machine[6] carries HomeTeamName, the value its draw and away
                // handlers search for.
                repechaje.Add((uxPools.D.Machine[6].Match.IdMatch, uxPools.D.Machine[6].Match.HomeTeamName, "local"));
                selectedResults.Add((uxPools.D.Machine[6].Match.IdMatch, "local"));
                lbL7.TextColor = Color.Red;
                lbV7.TextColor = Color.Black;
                localP7.SetChecked(true);
            }
        }

        /// <summary>
        /// Draw image of row 7 (Machine[6]).
        /// </summary>
        void empateP7_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch && r.winner2 == "empate") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "empate"));
                empateP7.SetChecked(false);
                lbL7.TextColor = Color.Black;
                lbV7.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[6].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP7.SetChecked(false);
                    // The home pick's tuple in repechaje is found by HomeTeamName and "local".
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch && r.winner1 == uxPools.D.Machine[6].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[6].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP7.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch && r.winner1 == uxPools.D.Machine[6].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                // The draw tuple for Machine[6] is appended last, after any earlier pick has been
                // removed.
                repechaje.Add((uxPools.D.Machine[6].Match.IdMatch, uxPools.D.Machine[6].Match.HomeTeamName, "empate"));
                selectedResults.Add((uxPools.D.Machine[6].Match.IdMatch, "empate"));
                lbL7.TextColor = Color.Black;
                lbV7.TextColor = Color.Black;
                empateP7.SetChecked(true);
            }
        }

        /// <summary>
        /// Away image of row 7 (Machine[6]).
        /// </summary>
        void visitanteP7_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch && r.winner2 == "visitante") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "visitante"));
                // Unchecks the away image; no other image in row 7 is checked at this point.
                visitanteP7.SetChecked(false);
                lbL7.TextColor = Color.Black;
                lbV7.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[6].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP7.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch && r.winner1 == uxPools.D.Machine[6].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[6].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP7.SetChecked(false);
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[6].Match.IdMatch && r.winner2 == "empate");
                }
                // Stores AwayTeamName so the other two handlers of row 7 can find and replace this
                // pick.
                repechaje.Add((uxPools.D.Machine[6].Match.IdMatch, uxPools.D.Machine[6].Match.AwayTeamName, "visitante"));
                selectedResults.Add((uxPools.D.Machine[6].Match.IdMatch, "visitante"));
                lbV7.TextColor = Color.Red;
                lbL7.TextColor = Color.Black;
                visitanteP7.SetChecked(true);
            }
        }

        /// <summary>
        /// Home image of the last row (Machine[7]), the match btnSave_Clicked checks last.
        /// </summary>
        void localP8_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch && r.winner2 == "local") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "local"));
                // Clearing this pick makes the eighth save check fail until a new outcome is
                // chosen.
                localP8.SetChecked(false);
                lbL8.TextColor = Color.Black;
                lbV8.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[7].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP8.SetChecked(false);
                    // Requires the away tuple for Machine[7]; index -1 would make the next line
                    // throw.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch && r.winner1 == uxPools.D.Machine[7].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[7].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP8.SetChecked(false);
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch && r.winner2 == "empate");
                }
                // With this entry, a page whose other seven matches already have picks passes all
                // eight save checks.
                repechaje.Add((uxPools.D.Machine[7].Match.IdMatch, uxPools.D.Machine[7].Match.HomeTeamName, "local"));
                selectedResults.Add((uxPools.D.Machine[7].Match.IdMatch, "local"));
                lbL8.TextColor = Color.Red;
                lbV8.TextColor = Color.Black;
                localP8.SetChecked(true);
            }
        }

        /// <summary>
        /// Draw image of the last row (Machine[7]).
        /// </summary>
        void empateP8_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch && r.winner2 == "empate") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "empate"));
                empateP8.SetChecked(false);
                lbL8.TextColor = Color.Black;
                lbV8.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[7].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP8.SetChecked(false);
                    // Finds the home tuple for Machine[7] by the name localP8_CheckedChanged
                    // stored.
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch && r.winner1 == uxPools.D.Machine[7].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[7].Match.IdMatch, "visitante")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch);
                    selectedResults.Remove((idMatch, "visitante"));
                    visitanteP8.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch && r.winner1 == uxPools.D.Machine[7].Match.AwayTeamName && r.winner2 == "visitante");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                // Draw entries for Machine[7] also store HomeTeamName and are removed elsewhere by
                // outcome only.
                repechaje.Add((uxPools.D.Machine[7].Match.IdMatch, uxPools.D.Machine[7].Match.HomeTeamName, "empate"));
                selectedResults.Add((uxPools.D.Machine[7].Match.IdMatch, "empate"));
                lbL8.TextColor = Color.Black;
                lbV8.TextColor = Color.Black;
                empateP8.SetChecked(true);
            }
        }

        /// <summary>
        /// Away image of the last row (Machine[7]), the final handler wired in InitializeComponent.
        /// </summary>
        void visitanteP8_CheckedChanged(object sender, EventArgs e)
        {
            if (repechaje.Count(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch && r.winner2 == "visitante") == 1)
            {
                (int idMatch, string winner1, string winner2) = repechaje.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch);
                repechaje.Remove((idMatch, winner1, winner2));
                selectedResults.Remove((idMatch, "visitante"));
                visitanteP8.SetChecked(false);
                lbL8.TextColor = Color.Black;
                lbV8.TextColor = Color.Black;
            }
            else
            {
                if (selectedResults.Contains((uxPools.D.Machine[7].Match.IdMatch, "local")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch);
                    selectedResults.Remove((idMatch, "local"));
                    localP8.SetChecked(false);
                    var index = repechaje.FindIndex(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch && r.winner1 == uxPools.D.Machine[7].Match.HomeTeamName && r.winner2 == "local");
                    (int, string, string) option = repechaje[index];
                    repechaje.Remove(option);
                }
                else if (selectedResults.Contains((uxPools.D.Machine[7].Match.IdMatch, "empate")))
                {
                    (int idMatch, string winner) = selectedResults.FirstOrDefault(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch);
                    selectedResults.Remove((idMatch, "empate"));
                    empateP8.SetChecked(false);
                    // Clears the draw tuple for Machine[7] without an index lookup.
                    repechaje.RemoveAll(r => r.idMatch == uxPools.D.Machine[7].Match.IdMatch && r.winner2 == "empate");
                }
                // The away entry for Machine[7] stores AwayTeamName for later lookups by the other
                // two handlers of this row.
                repechaje.Add((uxPools.D.Machine[7].Match.IdMatch, uxPools.D.Machine[7].Match.AwayTeamName, "visitante"));
                selectedResults.Add((uxPools.D.Machine[7].Match.IdMatch, "visitante"));
                lbV8.TextColor = Color.Red;
                lbL8.TextColor = Color.Black;
                // Checking the away image last leaves it as the only checked image in row 8.
                visitanteP8.SetChecked(true);
            }
        }
    }
}
