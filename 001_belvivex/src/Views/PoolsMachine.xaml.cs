using System;
using Xamarin.Forms;
using System.Net.Http;
using Newtonsoft.Json;
using Plugin.Connectivity;


namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
        private void localP8_CheckedChanged(object sender, EventArgs e)
        {
            if (!blLP8)
            {
                selectionP8 = "local";

                localP8.Source = "Checked.png";
                blLP8 = true;

                empateP8.Source = "Unchecked.png";
                blEP8 = false;

                visitanteP8.Source = "Unchecked.png";
                blVP8 = false;
            }
        }

        private void empateP8_CheckedChanged(object sender, EventArgs e)
        {
            if (!blEP8)
            {
                selectionP8 = "empate";

                empateP8.Source = "Checked.png";
                blEP8 = true;

                localP8.Source = "Unchecked.png";
                blLP8 = false;

                visitanteP8.Source = "Unchecked.png";
                blVP8 = false;
            }
        }

        private void visitanteP8_CheckedChanged(object sender, EventArgs e)
        {
            if (!blVP8)
            {
                selectionP8 = "visitante";

                visitanteP8.Source = "Checked.png";
                blVP8 = true;

                empateP8.Source = "Unchecked.png";
                blEP8 = false;

                localP8.Source = "Unchecked.png";
                blLP8 = false;
            }
        }
    }
}
