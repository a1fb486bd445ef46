/*
 * Builds a white page entirely in code. It has a header with a back button shown only on iOS and a
 * centred title, then a five-by-four grid of seventeen numbered gray circle buttons, a finish
 * button and a logo, all inside a scroll view. The constructor builds the whole tree through
 * InitializeComponent, which places each round button through AddDayButton. Tapping finish runs
 * BtnNext_Clicked.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FFImageLoading.Transformations;
using belvivex.Controllers;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class SelectionJornadasInvite : ContentPage
    {
        private Button btnGoBack;
        /// <summary>
        /// Each btnJ field holds the button AddDayButton returns for that number. The grid has
        /// twenty cells, so columns 1 to 3 of the last row stay empty.
        /// </summary>
        private CircleButton btnJ1;
        private CircleButton btnJ2;
        private CircleButton btnJ3;
        private CircleButton btnJ4;
        private CircleButton btnJ5;
        private CircleButton btnJ6;
        private CircleButton btnJ7;
        private CircleButton btnJ8;
        private CircleButton btnJ9;
        private CircleButton btnJ10;
        private CircleButton btnJ11;
        private CircleButton btnJ12;
        private CircleButton btnJ13;
        private CircleButton btnJ14;
        private CircleButton btnJ15;
        private CircleButton btnJ16;
        private CircleButton btnJ17;

        /// <summary>
        /// Every btnJ field stays null until this runs. Content is set last, so the page receives
        /// the finished tree.
        /// </summary>
        private void InitializeComponent()
        {
            BackgroundColor = Color.White;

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
                Text = "Selecciona las jornadas",
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                TextColor = Color.FromHex("#202020"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            AbsoluteLayout.SetLayoutBounds(title, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(title, AbsoluteLayoutFlags.All);

            var header = new AbsoluteLayout();
            header.Children.Add(btnGoBack);
            header.Children.Add(title);

            var grid = new Grid
            {
                Margin = new Thickness(0, 15, 0, 0),
                HorizontalOptions = LayoutOptions.Center
            };
            for (int row = 0; row < 5; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = 80 });
            }
            for (int column = 0; column < 4; column++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 80 });
            }

            btnJ1 = AddDayButton(grid, 1);
            btnJ2 = AddDayButton(grid, 2);
            btnJ3 = AddDayButton(grid, 3);
            btnJ4 = AddDayButton(grid, 4);
            btnJ5 = AddDayButton(grid, 5);
            btnJ6 = AddDayButton(grid, 6);
            btnJ7 = AddDayButton(grid, 7);
            btnJ8 = AddDayButton(grid, 8);
            btnJ9 = AddDayButton(grid, 9);
            btnJ10 = AddDayButton(grid, 10);
            btnJ11 = AddDayButton(grid, 11);
            btnJ12 = AddDayButton(grid, 12);
            btnJ13 = AddDayButton(grid, 13);
            btnJ14 = AddDayButton(grid, 14);
            btnJ15 = AddDayButton(grid, 15);
            btnJ16 = AddDayButton(grid, 16);
            btnJ17 = AddDayButton(grid, 17);

            var btnFinish = new Button
            {
                Text = "Terminar",
                BackgroundColor = Color.FromHex("#253EBA"),
                TextColor = Color.White,
                HeightRequest = 60,
                Margin = new Thickness(10, 15, 10, 0),
                VerticalOptions = LayoutOptions.End
            };
            btnFinish.Clicked += BtnNext_Clicked;

            var logo = new Image
            {
                Source = "Belbenix_sport.png",
                WidthRequest = 150,
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.EndAndExpand
            };

            var body = new StackLayout();
            body.Children.Add(grid);
            body.Children.Add(btnFinish);
            body.Children.Add(logo);

            var root = new StackLayout { Padding = new Thickness(20) };
            root.Children.Add(header);
            root.Children.Add(new ScrollView { Content = body });

            Content = root;
        }

        /// <summary>
        /// Numbers 1 to 20 fit the five-by-four grid. A larger number lands below the five defined
        /// rows. Zero gives column -1, because C# keeps the sign on % (-1 % 4 is -1).
        /// </summary>
        private CircleButton AddDayButton(Grid grid, int number)
        {
            var button = new CircleButton
            {
                Text = number.ToString(),
                TextColor = Color.White,
                BackgroundColor = Color.Gray,
                FontSize = 35
            };
            // Numbers fill the grid row by row, four per row: 6 lands at row 1, column 1, and 17
            // at row 4, column 0, so the five rows hold all seventeen.
            Grid.SetRow(button, (number - 1) / 4);
            Grid.SetColumn(button, (number - 1) % 4);
            // The caller gets the same instance that sits in the grid, so later changes to a btnJ
            // field show on screen.
            grid.Children.Add(button);
            return button;
        }
    }
}
