/*
 * Loads the matches a user picked in the selected pool from a token-authenticated backend and
 * shows each match's three choice images. loadResult posts the token to a URL built from
 * Constant.baseUrl and the selected pool's id. On the not-authorized status it sends the user back
 * to a login page; on success it parses the body into UserMatches and fills slots from its Domingo
 * section. Any other status leaves the page unchanged.
 */
using belvivex.Clases;
using belvivex.Services;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PoolsIndividualResult : ContentPage
    {

        public async void loadResult()
        {
            try
            {
                var client = new HttpClient();

                // Constant.pool_selected must be set before this runs; a null selection throws
                // here and ends in the catch.
                var uri = new Uri(Constant.baseUrl + "pools/users/results/matches/" + Constant.pool_selected.id);

                var content = new StringContent(Constant.getTokenFormat(), Encoding.UTF8, Constant.contentType);
                var response = await client.PostAsync(uri, content);
                if (response != null)
                {
                    // Not-authorized is tested before IsSuccessStatusCode. The user is cleared and
                    // LoginView is inserted under the current root, so popping to root leaves the
                    // login page as the only page on the stack.
                    if (response.StatusCode == Constant.notAuthorized)
                    {
                        Constant.user_selected = null;
                        Navigation.InsertPageBefore(new LoginView(), Navigation.NavigationStack[0]);
                        await Navigation.PopToRootAsync();
                    }
                    else if (response.IsSuccessStatusCode)
                    {
                        var responseData = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                        UserMatches mu = UserMatches.FromJson(responseData);

                        if (mu != null)
                        {
                            // A null Domingo makes the property reads below throw, ending in the
                            // catch.
                            Domingo domingo = mu.Domingo;

                            // Slot 1 is always filled once the reply parses, and matches records
                            // how many slots were set. The later checks are independent of each
                            // other, so matches ends at the last one that passes: Match2a null but
                            // Match3a present gives 3.
                            matches = 1;
    
                                localP1.Source = domingo.BandLocal;
                                empateP1.Source = domingo.BandDraw;
                                visitanteP1.Source = domingo.BandVisit;
                            
                            if (domingo.Match2a != null)
                            {
                                matches = 2;
                                localP2.Source = domingo.BandLocal2;
                                empateP2.Source = domingo.BandDraw2;
                                visitanteP2.Source = domingo.BandVisit2;
                            }
                            if (domingo.Match3a != null)
                            {
                                matches = 3;
                                localP3.Source = domingo.BandLocal3;
                                empateP3.Source = domingo.BandDraw3;
                                visitanteP3.Source = domingo.BandVisit3;
                            }
                            if (domingo.Match4a != null)
                            {
                                matches = 4;
                                localP4.Source = domingo.BandLocal4;
                                empateP4.Source = domingo.BandDraw4;
                                visitanteP4.Source = domingo.BandVisit4;
                            }
                            // A present Match5a fills slots 5 to 8 together and sets matches to 8;
                            // no count between 4 and 8 is ever produced.
                            if (domingo.Match5a != null)
                            {
                                matches = 8;
                                localP5.Source = domingo.BandLocal5;
                                empateP5.Source = domingo.BandDraw5;
                                visitanteP5.Source = domingo.BandVisit5;

                                localP6.Source = domingo.BandLocal6;
                                empateP6.Source = domingo.BandDraw6;
                                visitanteP6.Source = domingo.BandVisit6;

                                localP7.Source = domingo.BandLocal7;
                                empateP7.Source = domingo.BandDraw7;
                                visitanteP7.Source = domingo.BandVisit7;

                                localP8.Source = domingo.BandLocal8;
                                empateP8.Source = domingo.BandDraw8;
                                visitanteP8.Source = domingo.BandVisit8;
                            }

                        }
                    }
                }

              
            }
            catch (Exception exc)
            {
                // The alert is started without await, and its text holds the whole exception
                // including the stack trace; only the message goes to the debug output.
                DisplayAlert("Error", "Hubo un error en la aplicación. Detalles: " + exc, "ok");
                Debug.WriteLine(@"				ERROR {0}", exc.Message);


            }
        }
    }
}
