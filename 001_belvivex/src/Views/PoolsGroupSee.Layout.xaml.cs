/*
 * Builds the page's visual tree in code and assigns every named control field. The tree holds a
 * header with a back button shown only on iOS and a centered title, then a scroll view with a
 * loading indicator, a heading label, a shadowed card of eight match rows and a result label. Each
 * row comes from CreateMatchRow, which returns its child controls through out parameters so that
 * one call fills one numbered set of fields. Rows start hidden.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using belvivex.Controllers;
using Xamarin.Forms;

namespace belvivex.Views
{
    public partial class PoolsGroupSee : ContentPage
    {
        private static readonly Color DarkText = Color.FromHex("#202020");
        private static readonly Color AccentBlue = Color.FromHex("#253EBA");

        /// <summary>
        /// The title's proportional bounds (0,0,1,1 with All flags) stretch it across the whole
        /// header. It centers on the full width while the back button overlaps it at the header's
        /// origin.
        /// </summary>
        private void InitializeComponent()
        {
            BackgroundColor = Color.FromHex("#EEEEEE");

            var root = new StackLayout { Padding = new Thickness(20) };

            var header = new AbsoluteLayout();

            btnGoBack = new Button
            {
                TextColor = Color.White,
                WidthRequest = 30,
                HeightRequest = 30,
                BackgroundColor = Color.Transparent,
                IsVisible = Device.RuntimePlatform == Device.iOS
            };
            if (Device.RuntimePlatform == Device.iOS)
            {
                btnGoBack.Image = "Back.png";
            }
            header.Children.Add(btnGoBack);

            var title = new Label
            {
                Text = "Mi Quiniela Grupal",
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                TextColor = DarkText,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            AbsoluteLayout.SetLayoutBounds(title, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(title, AbsoluteLayoutFlags.All);
            header.Children.Add(title);

            root.Children.Add(header);

            var scrollContent = new StackLayout();

            loader = new ActivityIndicator
            {
                Color = AccentBlue,
                IsRunning = true
            };
            scrollContent.Children.Add(loader);

            var body = new StackLayout
            {
                Spacing = 20,
                VerticalOptions = LayoutOptions.Center
            };

            lbJornada = new Label
            {
                Font = Font.SystemFontOfSize(25),
                Text = "Jornada",
                HorizontalOptions = LayoutOptions.Center,
                TextColor = DarkText
            };
            body.Children.Add(lbJornada);

            var rows = new StackLayout();
            slP1 = CreateMatchRow(out ivC1, out ivL1, out lbL1, out localP1, out empateP1, out visitanteP1, out lbV1, out ivV1);
            rows.Children.Add(slP1);
            slP2 = CreateMatchRow(out ivC2, out ivL2, out lbL2, out localP2, out empateP2, out visitanteP2, out lbV2, out ivV2);
            rows.Children.Add(slP2);
            slP3 = CreateMatchRow(out ivC3, out ivL3, out lbL3, out localP3, out empateP3, out visitanteP3, out lbV3, out ivV3);
            rows.Children.Add(slP3);
            slP4 = CreateMatchRow(out ivC4, out ivL4, out lbL4, out localP4, out empateP4, out visitanteP4, out lbV4, out ivV4);
            rows.Children.Add(slP4);
            slP5 = CreateMatchRow(out ivC5, out ivL5, out lbL5, out localP5, out empateP5, out visitanteP5, out lbV5, out ivV5);
            rows.Children.Add(slP5);
            slP6 = CreateMatchRow(out ivC6, out ivL6, out lbL6, out localP6, out empateP6, out visitanteP6, out lbV6, out ivV6);
            rows.Children.Add(slP6);
            slP7 = CreateMatchRow(out ivC7, out ivL7, out lbL7, out localP7, out empateP7, out visitanteP7, out lbV7, out ivV7);
            rows.Children.Add(slP7);
            slP8 = CreateMatchRow(out ivC8, out ivL8, out lbL8, out localP8, out empateP8, out visitanteP8, out lbV8, out ivV8);
            rows.Children.Add(slP8);

            var card = new FrameShadow
            {
                Padding = new Thickness(10),
                BackgroundColor = Color.White,
                Content = rows
            };
            body.Children.Add(card);

            lbResult = new Label
            {
                Font = Font.SystemFontOfSize(20),
                Text = "Resultado",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = DarkText
            };
            body.Children.Add(lbResult);

            scrollContent.Children.Add(body);

            var scroll = new ScrollView
            {
                IsClippedToBounds = true,
                Content = scrollContent
            };
            root.Children.Add(scroll);

            Content = root;
        }

        /// <summary>
        /// Builds one match row. The eight out parameters hand the status circle, both team images
        /// and labels, and the three pick images to the caller's fields.
        /// </summary>
        private static StackLayout CreateMatchRow(
            out CircleImageNormal circle,
            out CachedImage localTeamImage,
            out AutoLabel localTeamLabel,
            out Image localPick,
            out Image drawPick,
            out Image visitorPick,
            out AutoLabel visitorTeamLabel,
            out CachedImage visitorTeamImage)
        {
            // Hidden by default, so a row shows nothing until it is made visible.
            var row = new StackLayout { IsVisible = false };

            // The single row is fixed at 45, matching the 45x45 team images.
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
            // The status circle column is fixed at 14, and the auto column fits the pick images.
            // The remaining width is split 18:25:25:18 across the image and label columns. For
            // example, if 172 units remain, that is 86 parts of 2 each, giving 36 for each image
            // column and 50 for each label column.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(14) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });

            var circleHolder = new StackLayout();
            circle = new CircleImageNormal
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 14,
                WidthRequest = 14
            };
            circleHolder.Children.Add(circle);
            grid.Children.Add(circleHolder, 0, 0);

            var localImageHolder = new StackLayout();
            localTeamImage = CreateTeamImage();
            localImageHolder.Children.Add(localTeamImage);
            grid.Children.Add(localImageHolder, 1, 0);

            var localLabelHolder = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            localTeamLabel = new AutoLabel
            {
                Text = "",
                TextColor = DarkText
            };
            localLabelHolder.Children.Add(localTeamLabel);
            grid.Children.Add(localLabelHolder, 2, 0);

            var picks = new StackLayout { Orientation = StackOrientation.Horizontal };
            localPick = CreatePickImage();
            picks.Children.Add(localPick);
            drawPick = CreatePickImage();
            picks.Children.Add(drawPick);
            visitorPick = CreatePickImage();
            picks.Children.Add(visitorPick);
            grid.Children.Add(picks, 3, 0);

            var visitorLabelHolder = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            visitorTeamLabel = new AutoLabel { TextColor = DarkText };
            visitorLabelHolder.Children.Add(visitorTeamLabel);
            grid.Children.Add(visitorLabelHolder, 4, 0);

            var visitorImageHolder = new StackLayout();
            visitorTeamImage = CreateTeamImage();
            visitorImageHolder.Children.Add(visitorTeamImage);
            grid.Children.Add(visitorImageHolder, 5, 0);

            row.Children.Add(grid);
            return row;
        }

        private static CachedImage CreateTeamImage()
        {
            var image = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                WidthRequest = 45,
                HeightRequest = 45
            };
            // The circle border size depends on the platform: 60 on iOS, 30 on Android and 0
            // anywhere else.
            image.Transformations.Add(new CircleTransformation
            {
                BorderHexColor = "#253eba",
                BorderSize = Device.RuntimePlatform == Device.iOS ? 60d
                    : Device.RuntimePlatform == Device.Android ? 30d
                    : 0d
            });
            return image;
        }

        private static Image CreatePickImage()
        {
            // Every pick image starts with the unchecked source at 27x27. Three of them side by
            // side set the width of the row's auto column.
            return new Image
            {
                Source = "Unchecked.png",
                WidthRequest = 27,
                HeightRequest = 27
            };
        }
    }
}
