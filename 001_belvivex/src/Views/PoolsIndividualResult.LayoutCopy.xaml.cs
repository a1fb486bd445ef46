/*
 * Builds this page's whole visual tree in code: a back button, loader, result and hit/miss labels,
 * a detail button, and a scrollable list with a round label followed by eight match rows. Each
 * match row is a two-row, six-column grid that holds a choice image, the home team's logo and
 * name, three outcome images, and the visitor's name and logo. The first grid uses stored row and
 * column definitions, and the other seven get fresh ones from CreateMatchGrid. CreateMatchRow then
 * places every control in its cell and wraps the grid.
 */
using System.Net.Http;
using FFImageLoading.Forms;
using belvivex.Controllers;
using belvivex.Models;
using belvivex.Resources;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PoolsIndividualResult : ContentPage
    {
        private Button btnGoBack;
        private ActivityIndicator loader;
        private Label lbResult;
        private Label lbAciertos;
        private Label lbAciertosResult;
        private Label lbNoAciertos;
        private Label lbNoAciertosResult;
        private ButtonNormal btnDetail;
        private ScrollView slPools;
        private StackLayout stackLayout;
        private Label lbJornada;

        /// <summary>
        /// These definitions belong only to the first match grid, so resizing them changes row 1
        /// alone, never rows 2 to 8.
        /// </summary>
        private RowDefinition rowSl1H1;
        private ColumnDefinition colW1;
        private ColumnDefinition colW2;
        private ColumnDefinition colW3;
        private ColumnDefinition colW4;
        private ColumnDefinition colW5;
        private ColumnDefinition colW6;

        /// <summary>
        /// Each block of nine fields is one match row, and the digit suffix gives its position from
        /// 1 to 8.
        /// </summary>
        private StackLayout slP1;
        private CircleImageNormal ivC1;
        private CachedImage ivL1;
        private AutoLabel lbL1;
        private Image localP1;
        private Image empateP1;
        private Image visitanteP1;
        private AutoLabel lbV1;
        private CachedImage ivV1;

        private StackLayout slP2;
        private CircleImageNormal ivC2;
        private CachedImage ivL2;
        private AutoLabel lbL2;
        private Image localP2;
        private Image empateP2;
        private Image visitanteP2;
        private AutoLabel lbV2;
        private CachedImage ivV2;

        private StackLayout slP3;
        private CircleImageNormal ivC3;
        private CachedImage ivL3;
        private AutoLabel lbL3;
        private Image localP3;
        private Image empateP3;
        private Image visitanteP3;
        private AutoLabel lbV3;
        private CachedImage ivV3;

        private StackLayout slP4;
        private CircleImageNormal ivC4;
        private CachedImage ivL4;
        private AutoLabel lbL4;
        private Image localP4;
        private Image empateP4;
        private Image visitanteP4;
        private AutoLabel lbV4;
        private CachedImage ivV4;

        private StackLayout slP5;
        private CircleImageNormal ivC5;
        private CachedImage ivL5;
        private AutoLabel lbL5;
        private Image localP5;
        private Image empateP5;
        private Image visitanteP5;
        private AutoLabel lbV5;
        private CachedImage ivV5;

        private StackLayout slP6;
        private CircleImageNormal ivC6;
        private CachedImage ivL6;
        private AutoLabel lbL6;
        private Image localP6;
        private Image empateP6;
        private Image visitanteP6;
        private AutoLabel lbV6;
        private CachedImage ivV6;

        private StackLayout slP7;
        private CircleImageNormal ivC7;
        private CachedImage ivL7;
        private AutoLabel lbL7;
        private Image localP7;
        private Image empateP7;
        private Image visitanteP7;
        private AutoLabel lbV7;
        private CachedImage ivV7;

        private StackLayout slP8;
        private CircleImageNormal ivC8;
        private CachedImage ivL8;
        private AutoLabel lbL8;
        private Image localP8;
        private Image empateP8;
        private Image visitanteP8;
        private AutoLabel lbV8;
        private CachedImage ivV8;

        /// <summary>
        /// The full tree exists once the constructor returns, and no control is created later.
        /// </summary>
        public PoolsIndividualResult()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each control is assigned to its field inside the argument list, so the field and the
        /// control placed in the grid are the same instance. The steps run in order: controls
        /// first, then the first grid, the eight rows, the scroll list and finally the outer stack.
        /// </summary>
        private void InitializeComponent()
        {
            btnGoBack = new Button();
            loader = new ActivityIndicator();
            lbResult = new Label();
            lbAciertos = new Label();
            lbAciertosResult = new Label();
            lbNoAciertos = new Label();
            lbNoAciertosResult = new Label();
            btnDetail = new ButtonNormal();
            lbJornada = new Label();

            rowSl1H1 = new RowDefinition();
            colW1 = new ColumnDefinition();
            colW2 = new ColumnDefinition();
            colW3 = new ColumnDefinition();
            colW4 = new ColumnDefinition();
            colW5 = new ColumnDefinition();
            colW6 = new ColumnDefinition();

            var gridP1 = new Grid();
            gridP1.RowDefinitions.Add(rowSl1H1);
            gridP1.RowDefinitions.Add(new RowDefinition());
            gridP1.ColumnDefinitions.Add(colW1);
            gridP1.ColumnDefinitions.Add(colW2);
            gridP1.ColumnDefinitions.Add(colW3);
            gridP1.ColumnDefinitions.Add(colW4);
            gridP1.ColumnDefinitions.Add(colW5);
            gridP1.ColumnDefinitions.Add(colW6);

            slP1 = CreateMatchRow(gridP1, ivC1 = new CircleImageNormal(), ivL1 = new CachedImage(), lbL1 = new AutoLabel(),
                localP1 = new Image(), empateP1 = new Image(), visitanteP1 = new Image(), lbV1 = new AutoLabel(), ivV1 = new CachedImage());
            slP2 = CreateMatchRow(CreateMatchGrid(), ivC2 = new CircleImageNormal(), ivL2 = new CachedImage(), lbL2 = new AutoLabel(),
                localP2 = new Image(), empateP2 = new Image(), visitanteP2 = new Image(), lbV2 = new AutoLabel(), ivV2 = new CachedImage());
            slP3 = CreateMatchRow(CreateMatchGrid(), ivC3 = new CircleImageNormal(), ivL3 = new CachedImage(), lbL3 = new AutoLabel(),
                localP3 = new Image(), empateP3 = new Image(), visitanteP3 = new Image(), lbV3 = new AutoLabel(), ivV3 = new CachedImage());
            slP4 = CreateMatchRow(CreateMatchGrid(), ivC4 = new CircleImageNormal(), ivL4 = new CachedImage(), lbL4 = new AutoLabel(),
                localP4 = new Image(), empateP4 = new Image(), visitanteP4 = new Image(), lbV4 = new AutoLabel(), ivV4 = new CachedImage());
            slP5 = CreateMatchRow(CreateMatchGrid(), ivC5 = new CircleImageNormal(), ivL5 = new CachedImage(), lbL5 = new AutoLabel(),
                localP5 = new Image(), empateP5 = new Image(), visitanteP5 = new Image(), lbV5 = new AutoLabel(), ivV5 = new CachedImage());
            slP6 = CreateMatchRow(CreateMatchGrid(), ivC6 = new CircleImageNormal(), ivL6 = new CachedImage(), lbL6 = new AutoLabel(),
                localP6 = new Image(), empateP6 = new Image(), visitanteP6 = new Image(), lbV6 = new AutoLabel(), ivV6 = new CachedImage());
            slP7 = CreateMatchRow(CreateMatchGrid(), ivC7 = new CircleImageNormal(), ivL7 = new CachedImage(), lbL7 = new AutoLabel(),
                localP7 = new Image(), empateP7 = new Image(), visitanteP7 = new Image(), lbV7 = new AutoLabel(), ivV7 = new CachedImage());
            slP8 = CreateMatchRow(CreateMatchGrid(), ivC8 = new CircleImageNormal(), ivL8 = new CachedImage(), lbL8 = new AutoLabel(),
                localP8 = new Image(), empateP8 = new Image(), visitanteP8 = new Image(), lbV8 = new AutoLabel(), ivV8 = new CachedImage());

            stackLayout = new StackLayout
            {
                Children = { lbJornada, slP1, slP2, slP3, slP4, slP5, slP6, slP7, slP8 }
            };

            slPools = new ScrollView { Content = stackLayout };

            Content = new StackLayout
            {
                Children =
                {
                    btnGoBack,
                    loader,
                    lbResult,
                    lbAciertos,
                    lbAciertosResult,
                    lbNoAciertos,
                    lbNoAciertosResult,
                    btnDetail,
                    slPools
                }
            };
        }

        /// <summary>
        /// Each call returns a new grid with its own definitions at default size, so the grids size
        /// independently of one another.
        /// </summary>
        private static Grid CreateMatchGrid()
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            for (int i = 0; i < 6; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            return grid;
        }

        /// <summary>
        /// Children.Add takes the column before the row. For example, localName at (1, 1) lands in
        /// column 1, bottom row, just under localLogo at (1, 0). Local, draw and visitor fill
        /// columns 2 to 4 of the top row.
        /// </summary>
        private static StackLayout CreateMatchRow(Grid grid, CircleImageNormal choice, CachedImage localLogo, AutoLabel localName,
            Image local, Image draw, Image visitor, AutoLabel visitorName, CachedImage visitorLogo)
        {
            grid.Children.Add(choice, 0, 0);
            // This span needs the grid to have at least two rows, and both grid sources provide
            // exactly two.
            Grid.SetRowSpan(choice, 2);
            grid.Children.Add(localLogo, 1, 0);
            grid.Children.Add(localName, 1, 1);
            grid.Children.Add(local, 2, 0);
            grid.Children.Add(draw, 3, 0);
            grid.Children.Add(visitor, 4, 0);
            grid.Children.Add(visitorName, 5, 1);
            grid.Children.Add(visitorLogo, 5, 0);
            // The wrapper holding only this grid is what each slP field stores and what the list
            // shows.
            return new StackLayout { Children = { grid } };
        }
    }
}
