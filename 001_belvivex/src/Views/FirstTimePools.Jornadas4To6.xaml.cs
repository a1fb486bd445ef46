/*
 * Saves the user's picks for rounds 4, 5 and 6 of the pool, with one method per round. Each method
 * makes two form posts in a fixed order. The first post asks the match-list endpoint for the
 * round's matches, picks the eight expected match ids out of the JSON reply and writes them into
 * the page's idPartidoP1..P8 fields. The second post sends those ids, paired with the page's
 * selectionP1..P8 fields and the user id, to the save endpoint. A body of exactly "1" shows a
 * success toast and closes the modal page; any other body or any exception shows an error toast
 * and leaves the page open. On every exit the page's click field goes back to 0.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Controllers;
using belvivex.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

namespace belvivex.Views
{
    public partial class FirstTimePools : ContentPage
    {
        /// <summary>
        /// Round 4: match ids 41 to 48 fill slots P1 to P8. Because it is async void, the caller
        /// gets control back at the first await and cannot await the outcome. The only completion
        /// signal set here is click returning to 0.
        /// </summary>
        public async void jornada4()
        {
            // Both requests, the parsing and the navigation share one try. A malformed setting, a
            // network failure, unparsable JSON or a failing page pop all end in the generic
            // message in the catch.
            try
            {
                // Settings.INDIVIDUAL_CARGAR_PARTIDOS must hold an absolute URI. Otherwise the Uri
                // constructor throws and control jumps to the catch before any request is sent.
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                // Form fields for the match-list request are the round number as text and a fixed
                // cargarPartidos flag. A dictionary initializer throws on a duplicate key, so each
                // key can appear only once.
                var parameters = new Dictionary<string, string>()
                {
                    {"idJornada" , "4"},
                    {"cargarPartidos", "cargarPartidos" }

                };

                // This becomes an application/x-www-form-urlencoded body, with key=value pairs
                // joined by &.
                var content = new FormUrlEncodedContent(parameters);

                // The first request goes through the page's shared clientPools instance. Its reply
                // text also replaces whatever an earlier call left in the pools field.
                var response = await clientPools.PostAsync(uri, content);
                // .Result waits for the body string. The HTTP status code is never checked, so an
                // error body goes straight to the JSON parser, and a parse failure lands in the
                // catch.
                pools = response.Content.ReadAsStringAsync().Result;

                // A reply that is the JSON literal null deserializes to null, and a reply without
                // partidos leaves the list null. Either case throws on this line and goes to the
                // catch. The order of matches in the reply does not matter, because each item is
                // tested against all eight ids.
                foreach (var item in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    // Slot rule: id 40+k goes to slot Pk. For example, id 45 sets idPartidoP5 to
                    // "45". Ids outside 41–48 are ignored. An id missing from the reply leaves its
                    // slot with whatever the field held before, which can be a value written by
                    // another round's method, since every round writes the same fields.
                    if (item.idPartido == 41)
                    {
                        idPartidoP1 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 42)
                    {
                        idPartidoP2 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 43)
                    {
                        idPartidoP3 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 44)
                    {
                        idPartidoP4 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 45)
                    {
                        idPartidoP5 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 46)
                    {
                        idPartidoP6 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 47)
                    {
                        idPartidoP7 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 48)
                    {
                        idPartidoP8 = item.idPartido.ToString();
                    }
                }
                
                    /* aqui guardo pronosticos de parpidos*/

                    var clientPools2 = new HttpClient();
                    // The save request uses a newly created HttpClient rather than clientPools.
                    // Settings.INDIVIDUAL_QUINIELA has the same absolute-URI requirement as the
                    // first URI.
                    var uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);

                    // The save payload holds the user id, eight pairs of match id and the user's
                    // pick taken as-is from the selection fields, and fixed values for existe,
                    // numero and guardar. Pair k always couples idPartidoPk with selectionPk, so a
                    // pick must sit in the same slot number as its match.
                    var parameters2 = new Dictionary<string, string>()
                    {
                        {"idUsuario" , id.ToString()},
                        {"idPartidoP1" , idPartidoP1},
                        {"selectionP1" , selectionP1 },
                        {"idPartidoP2" , idPartidoP2},
                        {"selectionP2" , selectionP2 },
                        {"idPartidoP3" , idPartidoP3},
                        {"selectionP3" , selectionP3 },
                        {"idPartidoP4" , idPartidoP4},
                        {"selectionP4" , selectionP4 },
                        {"idPartidoP5" , idPartidoP5},
                        {"selectionP5" , selectionP5 },
                        {"idPartidoP6" , idPartidoP6},
                        {"selectionP6" , selectionP6 },
                        {"idPartidoP7" , idPartidoP7},
                        {"selectionP7" , selectionP7 },
                        {"idPartidoP8" , idPartidoP8},
                        {"selectionP8" , selectionP8 },
                        {"existe" , "1"},
                        {"idJornada" , "4"},
                        {"numero" , "0"},
                        {"guardar", "guardar" }

                    };

                    // The dictionary's keys become form fields here. Nothing checks the values
                    // before sending, so empty or stale slots go out as they are.
                    var content2 = new FormUrlEncodedContent(parameters2);


                    // This request must come after the match loop. Sending it first would post the
                    // ids left from an earlier call.
                    var response2 = await clientPools2.PostAsync(uri2, content2);
                    // poolsSave keeps the raw save reply for the test below.
                    poolsSave = response2.Content.ReadAsStringAsync().Result;

                    // Only the body decides the outcome. string.Equals compares exactly and
                    // ordinally, so "1" succeeds, while " 1", "1\n" or "true" take the error
                    // branch, whatever the HTTP status.
                    if (poolsSave.Equals("1"))
                    {
                        /*aqui  mensaje de guardado */

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            // The iOS and Android branches make the same call. On any other
                            // platform no toast appears here, although the save has still
                            // succeeded.
                            DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                            
                        }
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                        }
                    // The modal page closes only after a confirmed save, so after a failure the
                    // user stays on the form and can retry. If the pop throws, the catch also
                    // shows the generic message, even though the save already went through.
                    await Navigation.PopModalAsync();
                        // On this path click is reset last, after the pop has finished.
                        click = 0;
                }
                    else
                    {
                        /* aqui mensaje negativo */
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        // Reached for any save reply other than "1". The same two-platform rule
                        // applies as for the success toast.
                        DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                    }
                    click = 0;
                    }

                
            }
            catch
            {
                // Unlike the two branches above, this toast is shown on every platform. The
                // exception object is discarded, so nothing records which step failed.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                // With this reset, click ends at 0 on all three exits: success, rejected save and
                // exception.
                click = 0;
            }
        }

        /// <summary>
        /// Round 5 uses the same two requests as jornada4, with idJornada "5" in both and match ids
        /// 51 to 58 filling slots P1 to P8.
        /// </summary>
        public async void jornada5()
        {
            try
            {
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                var parameters = new Dictionary<string, string>()
                {
                    {"idJornada" , "5"},
                    {"cargarPartidos", "cargarPartidos" }

                };

                var content = new FormUrlEncodedContent(parameters);

                // This uses the same shared clientPools as round 4, so the two methods reuse one
                // connection object.
                var response = await clientPools.PostAsync(uri, content);
                pools = response.Content.ReadAsStringAsync().Result;

                // A null reply or a missing partidos list throws here and reaches the catch, as in
                // round 4.
                foreach (var item in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    // Slot rule: id 50+k goes to slot Pk. For example, id 58 sets idPartidoP8 to
                    // "58". Ids missing from the reply leave their slots unchanged.
                    if (item.idPartido == 51)
                    {
                        idPartidoP1 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 52)
                    {
                        idPartidoP2 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 53)
                    {
                        idPartidoP3 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 54)
                    {
                        idPartidoP4 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 55)
                    {
                        idPartidoP5 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 56)
                    {
                        idPartidoP6 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 57)
                    {
                        idPartidoP7 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 58)
                    {
                        idPartidoP8 = item.idPartido.ToString();
                    }
                }

                /* aqui guardo pronosticos de parpidos*/

                var clientPools2 = new HttpClient();
                // The save target and the fresh client are the same as in round 4.
                var uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);

                    // The layout matches the round 4 payload field for field; only idJornada
                    // changes to "5".
                    var parameters2 = new Dictionary<string, string>()
                {
                        {"idUsuario" , id.ToString()},
                        {"idPartidoP1" , idPartidoP1},
                        {"selectionP1" , selectionP1 },
                        {"idPartidoP2" , idPartidoP2},
                        {"selectionP2" , selectionP2 },
                        {"idPartidoP3" , idPartidoP3},
                        {"selectionP3" , selectionP3 },
                        {"idPartidoP4" , idPartidoP4},
                        {"selectionP4" , selectionP4 },
                        {"idPartidoP5" , idPartidoP5},
                        {"selectionP5" , selectionP5 },
                        {"idPartidoP6" , idPartidoP6},
                        {"selectionP6" , selectionP6 },
                        {"idPartidoP7" , idPartidoP7},
                        {"selectionP7" , selectionP7 },
                        {"idPartidoP8" , idPartidoP8},
                        {"selectionP8" , selectionP8 },
                        {"existe" , "1"},
                        {"idJornada" , "5"},
                        {"numero" , "0"},
                        {"guardar", "guardar" }

                    };

                    var content2 = new FormUrlEncodedContent(parameters2);


                    var response2 = await clientPools2.PostAsync(uri2, content2);
                    poolsSave = response2.Content.ReadAsStringAsync().Result;

                    // The same exact ordinal test against "1" decides success.
                    if (poolsSave.Equals("1"))
                    {
                        /*aqui  mensaje de guardado */

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                           
                        }
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                        }

                    // The page closes only on a confirmed save; on the other exits the form stays
                    // visible.
                    await Navigation.PopModalAsync();
                         click = 0;
                    }
                    else
                    {
                        /* aqui mensaje negativo */
                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                        }
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                        }
                    // After a rejected save the page stays open and click is cleared, so another
                    // attempt can start.
                    click = 0;
                }
                
            }
            catch
            {
                // This is the catch-all for every failure in the method, shown on every platform.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                click = 0;
            }
        }

        /// <summary>
        /// Round 6 uses idJornada "6" in both requests and maps match ids 61 to 68.
        /// </summary>
        public async void jornada6()
        {
            try
            {
                var uri = new Uri(Settings.INDIVIDUAL_CARGAR_PARTIDOS);

                var parameters = new Dictionary<string, string>()
                {
                    {"idJornada" , "6"},
                    {"cargarPartidos", "cargarPartidos" }

                };

                var content = new FormUrlEncodedContent(parameters);

                // The match list comes through the shared clientPools, and its text replaces the
                // pools field.
                var response = await clientPools.PostAsync(uri, content);
                pools = response.Content.ReadAsStringAsync().Result;

                foreach (var item in JsonConvert.DeserializeObject<LoadMatches>(pools).partidos)
                {
                    // Slot rule: id 60+k goes to slot Pk. For example, id 61 sets idPartidoP1 to
                    // "61". Ids missing from the reply leave their slots unchanged.
                    if (item.idPartido == 61)
                    {
                        idPartidoP1 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 62)
                    {
                        idPartidoP2 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 63)
                    {
                        idPartidoP3 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 64)
                    {
                        idPartidoP4 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 65)
                    {
                        idPartidoP5 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 66)
                    {
                        idPartidoP6 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 67)
                    {
                        idPartidoP7 = item.idPartido.ToString();
                    }
                    if (item.idPartido == 68)
                    {
                        idPartidoP8 = item.idPartido.ToString();
                    }
                }

                /* aqui guardo pronosticos de parpidos*/

                var clientPools2 = new HttpClient();
                var uri2 = new Uri(Settings.INDIVIDUAL_QUINIELA);

                    // Only the idJornada value differs from the round 4 and 5 payloads.
                    var parameters2 = new Dictionary<string, string>()
                {
                        {"idUsuario" , id.ToString()},
                        {"idPartidoP1" , idPartidoP1},
                        {"selectionP1" , selectionP1 },
                        {"idPartidoP2" , idPartidoP2},
                        {"selectionP2" , selectionP2 },
                        {"idPartidoP3" , idPartidoP3},
                        {"selectionP3" , selectionP3 },
                        {"idPartidoP4" , idPartidoP4},
                        {"selectionP4" , selectionP4 },
                        {"idPartidoP5" , idPartidoP5},
                        {"selectionP5" , selectionP5 },
                        {"idPartidoP6" , idPartidoP6},
                        {"selectionP6" , selectionP6 },
                        {"idPartidoP7" , idPartidoP7},
                        {"selectionP7" , selectionP7 },
                        {"idPartidoP8" , idPartidoP8},
                        {"selectionP8" , selectionP8 },
                        {"existe" , "1"},
                        {"idJornada" , "6"},
                        {"numero" , "0"},
                        {"guardar", "guardar" }

                    };

                    var content2 = new FormUrlEncodedContent(parameters2);


                    var response2 = await clientPools2.PostAsync(uri2, content2);
                    poolsSave = response2.Content.ReadAsStringAsync().Result;

                    // Any reply other than exactly "1", including an empty body, takes the error
                    // branch.
                    if (poolsSave.Equals("1"))
                    {
                        /*aqui  mensaje de guardado */

                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                           
                        }
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Ha guardado correctamente");
                        }
                    // The modal page is closed, and click is cleared after that.
                    await Navigation.PopModalAsync();
                     click = 0;
                }
                    else
                    {
                        /* aqui mensaje negativo */
                        if (Device.OS == TargetPlatform.iOS)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                        }
                        if (Device.OS == TargetPlatform.Android)
                        {
                            DependencyService.Get<IMessage>().LongAlert("Error en el servidor Staff la vuelva a intentarlo mas tarde");
                        }
                    // The page stays open so the user can resend.
                    click = 0;
                }
                
            }
            catch
            {
                // An exception from either request, the parser or the pop ends here.
                DependencyService.Get<IMessage>().LongAlert("¡Lo Sentimos!, tenemos un problema. Por favor intenta mas tarde.");
                click = 0;
            }
        }
    }
}
