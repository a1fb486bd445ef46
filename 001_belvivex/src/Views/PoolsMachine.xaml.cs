/*
 * Code-behind for a page where the user picks one of three values, "local", "empate" or
 * "visitante", for each of eight rows (P1 to P8), using images that behave like a radio group.
 * Each tap handler for row n does three things: it stores its value in selectionPn, shows
 * Checked.png on the tapped image and Unchecked.png on the other two, and sets the row's three
 * bool flags to match the images. Rows share no state, so their handlers can fire in any order.
 * Back only makes the back button close this modal page once Back itself has been called.
 */
using System;
using Xamarin.Forms;
using System.Net.Http;
using Newtonsoft.Json;
using Plugin.Connectivity;


namespace belvivex.Views
{
    public partial class PoolsMachine : ContentPage
    {
        /// <summary>
        /// Holds the chosen value for each row. A row's value stays null until one of its three
        /// images is tapped, and after that it is always one of the three literals set by the
        /// handlers.
        /// </summary>
        string selectionP1, selectionP2, selectionP3, selectionP4, selectionP5, selectionP6, selectionP7, selectionP8;
        /// <summary>
        /// For row n, blLPn, blEPn and blVPn mirror whether localPn, empatePn and visitantePn show
        /// Checked.png. All start false, and after any handler runs exactly one flag in that row is
        /// true.
        /// </summary>
        bool blLP1, blEP1, blVP1, blLP2, blEP2, blVP2, blLP3, blEP3, blVP3, blLP4, blEP4, blVP4;
        /// <summary>
        /// Rows 5 to 8 follow the same one-true-flag rule as rows 1 to 4.
        /// </summary>
        bool blLP5, blEP5, blVP5, blLP6, blEP6, blVP6, blLP7, blEP7, blVP7, blLP8, blEP8, blVP8;
        string poolsSave, poolsRemove, resultPoolsMachine, poolsResult;
        /// <summary>
        /// These four clients are created together with the page instance.
        /// </summary>
        HttpClient clientPools = new HttpClient(), clientPoolsExiste = new HttpClient(), clientPoolsLoad = new HttpClient(), clientPoolsResult = new HttpClient();
        /// <summary>
        /// Unlike the clients above, these two start as null and need assigning before any call on
        /// them.
        /// </summary>
        HttpClient clientPoolsRemove, clientNamePools;

        /// <summary>
        /// Does not navigate by itself; it only attaches a handler, so the button does nothing
        /// until Back has been called.
        /// </summary>
        void Back()
        {
            btnGoBack.Clicked += delegate
            {
                // Pops the top modal page from the navigation stack, which closes this page when
                // it was shown with PushModalAsync.
                Navigation.PopModalAsync();
            };
        }

        /// <summary>
        /// Row 1 handler pattern that every handler below repeats. Example: if empate is checked
        /// and the user taps local, the guard passes, selectionP1 becomes "local", local shows
        /// Checked.png, and empate and visitante show Unchecked.png.
        /// </summary>
        private void localP1_CheckedChanged(object sender, EventArgs e)
        {
            // Tapping an option that is already checked does nothing, so a row can never be
            // cleared back to having no pick.
            if (!blLP1)
            {
                selectionP1 = "local";

                // Xamarin.Forms turns the file name into an ImageSource, so the image must exist
                // in each platform's resources.
                localP1.Source = "Checked.png";
                blLP1 = true;

                // Clearing both other options, not just the one that was checked, is what keeps
                // exactly one flag true, whichever option was set before.
                empateP1.Source = "Unchecked.png";
                blEP1 = false;

                visitanteP1.Source = "Unchecked.png";
                blVP1 = false;
            }
        }

        /// <summary>
        /// Same scheme with empate as the chosen option. The local and visitante flags are cleared
        /// even if they were already false.
        /// </summary>
        private void empateP1_CheckedChanged(object sender, EventArgs e)
        {
            if (!blEP1)
            {
                selectionP1 = "empate";

                empateP1.Source = "Checked.png";
                blEP1 = true;

                localP1.Source = "Unchecked.png";
                blLP1 = false;

                visitanteP1.Source = "Unchecked.png";
                blVP1 = false;
            }
        }

        /// <summary>
        /// Visitante option of row 1. It clears the other two in the reverse order of the local
        /// handler, and the order makes no difference.
        /// </summary>
        private void visitanteP1_CheckedChanged(object sender, EventArgs e)
        {
            if (!blVP1)
            {
                selectionP1 = "visitante";

                visitanteP1.Source = "Checked.png";
                blVP1 = true;

                empateP1.Source = "Unchecked.png";
                blEP1 = false;

                localP1.Source = "Unchecked.png";
                blLP1 = false;
            }
        }

        /// <summary>
        /// Row 2 repeats row 1 exactly, but only touches the P2 fields and images.
        /// </summary>
        private void localP2_CheckedChanged(object sender, EventArgs e)
        {
            if (!blLP2)
            {
                selectionP2 = "local";

                localP2.Source = "Checked.png";
                blLP2 = true;

                empateP2.Source = "Unchecked.png";
                blEP2 = false;

                visitanteP2.Source = "Unchecked.png";
                blVP2 = false;
            }
        }

        /// <summary>
        /// Example: starting from a fresh page, tapping empateP2 sets selectionP2 to "empate" and
        /// blEP2 to true, and rows 1 and 3 to 8 stay unchanged.
        /// </summary>
        private void empateP2_CheckedChanged(object sender, EventArgs e)
        {
            if (!blEP2)
            {
                selectionP2 = "empate";

                empateP2.Source = "Checked.png";
                blEP2 = true;

                localP2.Source = "Unchecked.png";
                blLP2 = false;

                visitanteP2.Source = "Unchecked.png";
                blVP2 = false;
            }
        }

        /// <summary>
        /// A visitante tap that follows the empate tap above moves the checkmark, leaving only
        /// blVP2 true.
        /// </summary>
        private void visitanteP2_CheckedChanged(object sender, EventArgs e)
        {
            if (!blVP2)
            {
                selectionP2 = "visitante";

                visitanteP2.Source = "Checked.png";
                blVP2 = true;

                empateP2.Source = "Unchecked.png";
                blEP2 = false;

                localP2.Source = "Unchecked.png";
                blLP2 = false;
            }
        }

        /// <summary>
        /// Row 3. These handlers read and write only their own row's flags, so a pick here never
        /// affects another row.
        /// </summary>
        private void localP3_CheckedChanged(object sender, EventArgs e)
        {
            if (!blLP3)
            {
                selectionP3 = "local";

                localP3.Source = "Checked.png";
                blLP3 = true;

                empateP3.Source = "Unchecked.png";
                blEP3 = false;

                visitanteP3.Source = "Unchecked.png";
                blVP3 = false;
            }
        }

        /// <summary>
        /// Empate option of row 3. Like the others, it sets the value, then the image and flag of
        /// the chosen option, then clears the other two.
        /// </summary>
        private void empateP3_CheckedChanged(object sender, EventArgs e)
        {
            if (!blEP3)
            {
                selectionP3 = "empate";

                empateP3.Source = "Checked.png";
                blEP3 = true;

                localP3.Source = "Unchecked.png";
                blLP3 = false;

                visitanteP3.Source = "Unchecked.png";
                blVP3 = false;
            }
        }

        /// <summary>
        /// Visitante option of row 3.
        /// </summary>
        private void visitanteP3_CheckedChanged(object sender, EventArgs e)
        {
            if (!blVP3)
            {
                selectionP3 = "visitante";

                visitanteP3.Source = "Checked.png";
                blVP3 = true;

                empateP3.Source = "Unchecked.png";
                blEP3 = false;

                localP3.Source = "Unchecked.png";
                blLP3 = false;
            }
        }

        /// <summary>
        /// Row 4. Each row needs all three handlers hooked up to its images for the one-true-flag
        /// rule to hold.
        /// </summary>
        private void localP4_CheckedChanged(object sender, EventArgs e)
        {
            if (!blLP4)
            {
                selectionP4 = "local";

                localP4.Source = "Checked.png";
                blLP4 = true;

                empateP4.Source = "Unchecked.png";
                blEP4 = false;

                visitanteP4.Source = "Unchecked.png";
                blVP4 = false;
            }
        }

        /// <summary>
        /// Empate option of row 4.
        /// </summary>
        private void empateP4_CheckedChanged(object sender, EventArgs e)
        {
            if (!blEP4)
            {
                selectionP4 = "empate";

                empateP4.Source = "Checked.png";
                blEP4 = true;

                localP4.Source = "Unchecked.png";
                blLP4 = false;

                visitanteP4.Source = "Unchecked.png";
                blVP4 = false;
            }
        }

        /// <summary>
        /// Visitante option of row 4.
        /// </summary>
        private void visitanteP4_CheckedChanged(object sender, EventArgs e)
        {
            if (!blVP4)
            {
                selectionP4 = "visitante";

                visitanteP4.Source = "Checked.png";
                blVP4 = true;

                empateP4.Source = "Unchecked.png";
                blEP4 = false;

                localP4.Source = "Unchecked.png";
                blLP4 = false;
            }
        }

        /// <summary>
        /// Row 5, first of the rows whose flags are declared on the second bool line.
        /// </summary>
        private void localP5_CheckedChanged(object sender, EventArgs e)
        {
            if (!blLP5)
            {
                selectionP5 = "local";

                localP5.Source = "Checked.png";
                blLP5 = true;

                empateP5.Source = "Unchecked.png";
                blEP5 = false;

                visitanteP5.Source = "Unchecked.png";
                blVP5 = false;
            }
        }

        /// <summary>
        /// Empate option of row 5.
        /// </summary>
        private void empateP5_CheckedChanged(object sender, EventArgs e)
        {
            if (!blEP5)
            {
                selectionP5 = "empate";

                empateP5.Source = "Checked.png";
                blEP5 = true;

                localP5.Source = "Unchecked.png";
                blLP5 = false;

                visitanteP5.Source = "Unchecked.png";
                blVP5 = false;
            }
        }

        /// <summary>
        /// Visitante option of row 5.
        /// </summary>
        private void visitanteP5_CheckedChanged(object sender, EventArgs e)
        {
            if (!blVP5)
            {
                selectionP5 = "visitante";

                visitanteP5.Source = "Checked.png";
                blVP5 = true;

                empateP5.Source = "Unchecked.png";
                blEP5 = false;

                localP5.Source = "Unchecked.png";
                blLP5 = false;
            }
        }

        /// <summary>
        /// Row 6. The local option sets selectionP6 to "local".
        /// </summary>
        private void localP6_CheckedChanged(object sender, EventArgs e)
        {
            if (!blLP6)
            {
                selectionP6 = "local";

                localP6.Source = "Checked.png";
                blLP6 = true;

                empateP6.Source = "Unchecked.png";
                blEP6 = false;

                visitanteP6.Source = "Unchecked.png";
                blVP6 = false;
            }
        }

        /// <summary>
        /// Empate option of row 6.
        /// </summary>
        private void empateP6_CheckedChanged(object sender, EventArgs e)
        {
            if (!blEP6)
            {
                selectionP6 = "empate";

                empateP6.Source = "Checked.png";
                blEP6 = true;

                localP6.Source = "Unchecked.png";
                blLP6 = false;

                visitanteP6.Source = "Unchecked.png";
                blVP6 = false;
            }
        }

        /// <summary>
        /// Visitante option of row 6.
        /// </summary>
        private void visitanteP6_CheckedChanged(object sender, EventArgs e)
        {
            if (!blVP6)
            {
                selectionP6 = "visitante";

                visitanteP6.Source = "Checked.png";
                blVP6 = true;

                empateP6.Source = "Unchecked.png";
                blEP6 = false;

                localP6.Source = "Unchecked.png";
                blLP6 = false;
            }
        }

        /// <summary>
        /// Row 7, built in the same way.
        /// </summary>
        private void localP7_CheckedChanged(object sender, EventArgs e)
        {
            if (!blLP7)
            {
                selectionP7 = "local";

                localP7.Source = "Checked.png";
                blLP7 = true;

                empateP7.Source = "Unchecked.png";
                blEP7 = false;

                visitanteP7.Source = "Unchecked.png";
                blVP7 = false;
            }
        }

        /// <summary>
        /// Empate option of row 7.
        /// </summary>
        private void empateP7_CheckedChanged(object sender, EventArgs e)
        {
            if (!blEP7)
            {
                selectionP7 = "empate";

                empateP7.Source = "Checked.png";
                blEP7 = true;

                localP7.Source = "Unchecked.png";
                blLP7 = false;

                visitanteP7.Source = "Unchecked.png";
                blVP7 = false;
            }
        }

        /// <summary>
        /// Visitante option of row 7.
        /// </summary>
        private void visitanteP7_CheckedChanged(object sender, EventArgs e)
        {
            if (!blVP7)
            {
                selectionP7 = "visitante";

                visitanteP7.Source = "Checked.png";
                blVP7 = true;

                empateP7.Source = "Unchecked.png";
                blEP7 = false;

                localP7.Source = "Unchecked.png";
                blLP7 = false;
            }
        }

        /// <summary>
        /// Row 8, the last row. Choosing local here stores "local" in selectionP8.
        /// </summary>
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

        /// <summary>
        /// Empate option of row 8. A second tap on empatePn is stopped by the guard, so selectionP8
        /// keeps "empate".
        /// </summary>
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

        /// <summary>
        /// Visitante option of row 8. It completes the 24 handlers, which are three per row across
        /// eight rows.
        /// </summary>
        private void visitanteP8_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard as every other handler: the row's state changes only when a different
            // option is tapped.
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
