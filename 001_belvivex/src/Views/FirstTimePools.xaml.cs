/*
 * Lets the user pick one of three outcomes for each of up to eight matches, then submit those
 * picks for the round given by `jornada`. Each match has three image toggles whose handlers act as
 * a radio group: a tap stores "local", "empate" or "visitante" in that match's selection field,
 * shows Checked.png on the tapped image and Unchecked.png on the other two, and updates three bool
 * flags to match. btnSave_Clicked reads those selection fields, checks that every required match
 * has a pick according to `matches`, and then calls the method for the current `jornada`. The
 * `click` counter lets that call run once per page instance; later taps only show a wait message.
 */
using belvivex.Controllers;
using Plugin.LocalNotifications;
using Plugin.Share;
using System;
using System.Net.Http;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace belvivex.Views
{
    public partial class FirstTimePools : ContentPage
    {
        /// <summary>
        /// Picks which round method btnSave_Clicked calls: 1 to 15 call jornada1 to jornada15, and
        /// 16 to 20 call the five named rounds. Any other value passes validation and then does
        /// nothing.
        /// </summary>
        int jornada;
        /// <summary>
        /// Number of matches that must be answered before saving. Values 1 to 4 require that many
        /// leading picks (P1 up to P4). Picks 5 to 8 are required only when this equals exactly 8.
        /// </summary>
        int matches;
        /// <summary>
        /// Starts at 0 and is raised to 1 just before the round method runs. Any later tap on save
        /// sees a non-zero value and only shows the wait message. Nothing in this class sets it
        /// back to 0.
        /// </summary>
        int click;
        object id;
        string dateNext;
        string pools;
        string poolsSave;
        HttpClient clientPools;
        /// <summary>
        /// Each stays null until the user taps an option for that match, then holds "local",
        /// "empate" or "visitante". btnSave_Clicked treats null as "not answered yet". A pick can
        /// be changed but never cleared back to null.
        /// </summary>
        string selectionP1, selectionP2, selectionP3, selectionP4, selectionP5, selectionP6, selectionP7, selectionP8;
        string idPartidoP1, idPartidoP2, idPartidoP3, idPartidoP4, idPartidoP5, idPartidoP6, idPartidoP7, idPartidoP8;
        /// <summary>
        /// One flag per option and match (L, E, V for P1 to P8), mirroring which image shows
        /// Checked.png. After any handler runs, at most one of the three flags for a match is true.
        /// That true flag makes a repeat tap on the already-checked image do nothing.
        /// </summary>
        bool blLP1, blLP2, blLP3, blLP4, blLP5, blLP6, blLP7, blLP8;
        bool blEP1, blEP2, blEP3, blEP4, blEP5, blEP6, blEP7, blEP8;
        bool blVP1, blVP2, blVP3, blVP4, blVP5, blVP6, blVP7, blVP8;

        /// <summary>
        /// First handler of the radio-group pattern repeated for every match and option. Trace for
        /// P1: a tap on local sets selectionP1 to "local" and blLP1 to true. A tap on empate then
        /// finds blEP1 false, stores "empate", and clears blLP1, so local reacts again on its next
        /// tap.
        /// </summary>
        private void localP1_CheckedChanged(object sender, EventArgs e)
        {
            // Guard that ignores taps on the option already checked. Without it the images would
            // be reassigned for no change. There is also no path that unchecks an option on a
            // second tap.
            if (blLP1 == false)
            {
                selectionP1 = "local";
                localP1.Source = "Checked.png";
                blLP1 = true;
                // Resetting both sibling images and their flags is what keeps only one option
                // checked. It also re-enables those siblings: their own guards test these flags.
                empateP1.Source = "Unchecked.png";
                blEP1 = false;
                visitanteP1.Source = "Unchecked.png";
                blVP1 = false;
            }
        }

        /// <summary>
        /// Same pattern for the middle option of match 1. It stores "empate" and clears the local
        /// and visitante images and flags.
        /// </summary>
        private void empateP1_CheckedChanged(object sender, EventArgs e)
        {
            if (blEP1 == false)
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
        /// Third option of match 1. It stores "visitante" and unchecks the other two. Clearing the
        /// order of siblings here differs from the other handlers but gives the same result.
        /// </summary>
        private void visitanteP1_CheckedChanged(object sender, EventArgs e)
        {
            if (blVP1 == false)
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
        /// Match 2, first option. It has the same guard and sibling reset as localP1 but acts only
        /// on the P2 images, flags and selectionP2.
        /// </summary>
        private void localP2_CheckedChanged(object sender, EventArgs e)
        {
            if (blLP2 == false)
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
        /// Match 2, middle option. Storing "empate" in selectionP2 is what lets save pass the P2
        /// check when matches is 2 or more.
        /// </summary>
        private void empateP2_CheckedChanged(object sender, EventArgs e)
        {
            if (blEP2 == false)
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
        /// Match 2, third option. It stores "visitante" and clears the local and empate state for
        /// P2.
        /// </summary>
        private void visitanteP2_CheckedChanged(object sender, EventArgs e)
        {
            if (blVP2 == false)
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
        /// Match 3, first option. It follows the same three-flag radio logic, here for the P3
        /// images and selectionP3.
        /// </summary>
        private void localP3_CheckedChanged(object sender, EventArgs e)
        {
            if (blLP3 == false)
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
        /// Match 3, middle option. It sets selectionP3 to "empate" and unchecks both neighbours.
        /// </summary>
        private void empateP3_CheckedChanged(object sender, EventArgs e)
        {
            if (blEP3 == false)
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
        /// Match 3, third option. A repeat tap is ignored while blVP3 is true.
        /// </summary>
        private void visitanteP3_CheckedChanged(object sender, EventArgs e)
        {
            if (blVP3 == false)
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
        /// Match 4, first option. selectionP4 is the last pick checked against `matches &gt;= 4` in
        /// save.
        /// </summary>
        private void localP4_CheckedChanged(object sender, EventArgs e)
        {
            if (blLP4 == false)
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
        /// Match 4, middle option. It has the same sibling reset for the P4 controls.
        /// </summary>
        private void empateP4_CheckedChanged(object sender, EventArgs e)
        {
            if (blEP4 == false)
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
        /// Match 4, third option. It stores "visitante" in selectionP4.
        /// </summary>
        private void visitanteP4_CheckedChanged(object sender, EventArgs e)
        {
            if (blVP4 == false)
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
        /// Match 5, first option. Save requires a P5 pick only when `matches` equals 8, but the
        /// handler records it either way.
        /// </summary>
        private void localP5_CheckedChanged(object sender, EventArgs e)
        {
            if (blLP5 == false)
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
        /// Match 5, middle option. It has the same guard and reset as the other empate handlers.
        /// </summary>
        private void empateP5_CheckedChanged(object sender, EventArgs e)
        {
            if (blEP5 == false)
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
        /// Match 5, third option. It unchecks empate and local for P5.
        /// </summary>
        private void visitanteP5_CheckedChanged(object sender, EventArgs e)
        {
            if (blVP5 == false)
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
        /// Match 6, first option. It stores "local" in selectionP6 and clears the other two P6
        /// flags.
        /// </summary>
        private void localP6_CheckedChanged(object sender, EventArgs e)
        {
            if (blLP6 == false)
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
        /// Match 6, middle option. It sets selectionP6 to "empate".
        /// </summary>
        private void empateP6_CheckedChanged(object sender, EventArgs e)
        {
            if (blEP6 == false)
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
        /// Match 6, third option. It sets selectionP6 to "visitante" and unchecks the others.
        /// </summary>
        private void visitanteP6_CheckedChanged(object sender, EventArgs e)
        {
            if (blVP6 == false)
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
        /// Match 7, first option. It follows the same radio behaviour, acting on the P7 images and
        /// flags.
        /// </summary>
        private void localP7_CheckedChanged(object sender, EventArgs e)
        {
            if (blLP7 == false)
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
        /// Match 7, middle option. It stores "empate" in selectionP7.
        /// </summary>
        private void empateP7_CheckedChanged(object sender, EventArgs e)
        {
            if (blEP7 == false)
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
        /// Match 7, third option. It stores "visitante" in selectionP7.
        /// </summary>
        private void visitanteP7_CheckedChanged(object sender, EventArgs e)
        {
            if (blVP7 == false)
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
        /// Match 8, first option. It is the last match group; selectionP8 is the final field save
        /// checks.
        /// </summary>
        private void localP8_CheckedChanged(object sender, EventArgs e)
        {
            if (blLP8 == false)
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
        /// Match 8, middle option. It has the same guard and sibling reset.
        /// </summary>
        private void empateP8_CheckedChanged(object sender, EventArgs e)
        {
            if (blEP8 == false)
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
        /// Match 8, third option. It completes the three-way group for P8.
        /// </summary>
        private void visitanteP8_CheckedChanged(object sender, EventArgs e)
        {
            if (blVP8 == false)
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

        /// <summary>
        /// Validation runs in order from P1 to P8 and stops at the first required match with no
        /// pick. It shows an alert naming that match and returns before any round method runs.
        /// DisplayAlert is not awaited, so the method returns while the alert is still open. Only
        /// after every check passes does the `jornada` chain run.
        /// </summary>
        private void btnSave_Clicked(object sender, EventArgs e)
        {
            // Worked case: with matches = 3, selectionP1 and selectionP2 set and selectionP3 null,
            // this and the next check pass. The P3 check then alerts with "Selecciona el partido
            // 3" and returns, so the P4 check is never reached.
            if (selectionP1 == null && matches >= 1)
            {
                DisplayAlert("Aún no haz terminado", "Selecciona el partido 1", "Continuar");
                return;
            }

            if (selectionP2 == null && matches >= 2)
            {
                DisplayAlert("Aún no haz terminado", "Selecciona el partido 2", "Continuar");
                return;
            }

            if (selectionP3 == null && matches >= 3)
            {
                DisplayAlert("Aún no haz terminado", "Selecciona el partido 3", "Continuar");
                return;
            }

            if (selectionP4 == null && matches >= 4)
            {
                DisplayAlert("Aún no haz terminado", "Selecciona el partido 4", "Continuar");
                return;
            }

            // From match 5 onward the test is `matches == 8` rather than `>=`. Any count other
            // than 8 skips the checks for picks 5 to 8 entirely.
            if (selectionP5 == null && matches == 8)
            {
                DisplayAlert("Aún no haz terminado", "Selecciona el partido 5", "Continuar");
                return;
            }

            if (selectionP6 == null && matches == 8)
            {
                DisplayAlert("Aún no haz terminado", "Selecciona el partido 6", "Continuar");
                return;
            }

            if (selectionP7 == null && matches == 8)
            {
                DisplayAlert("Aún no haz terminado", "Selecciona el partido 7", "Continuar");
                return;
            }

            if (selectionP8 == null && matches == 8)
            {
                DisplayAlert("Aún no haz terminado", "Selecciona el partido 8", "Continuar");
                return;
            }

            // Each branch compares `jornada` to one value. On the first valid save (click == 0) it
            // raises click and then calls that round's method. Later saves take the else path and
            // show the wait message.
            if (jornada == 1)
            {
                if (click == 0)
                {
                    // The counter is raised before the call, so a tap that arrives while jornada1
                    // is still working already finds click non-zero and does not start a second
                    // submission.
                    click++;   
                    jornada1();
                }
                else
               {
                    // The wait message goes through the IMessage service that DependencyService
                    // resolves for the running platform. Only Android and iOS are tested, so other
                    // platforms get no feedback on a repeated tap.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 2 uses the same once-only pattern, calling jornada2.
            if (jornada == 2)
            {
                if (click == 0)
                {
                    click++;
                    jornada2();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 3 calls jornada3 on the first valid save.
            if (jornada == 3)
            {
                if (click == 0)
                {
                    click++;
                    jornada3();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 4 calls jornada4 on the first valid save.
            if (jornada == 4)
            {
                if (click == 0)
                {
                    click++;
                    jornada4();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 5 calls jornada5 under the same click guard.
            if (jornada == 5)
            {
                if (click == 0)
                {
                    click++;
                    jornada5();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 6 calls jornada6 under the same click guard.
            if (jornada == 6)
            {
                if (click == 0)
                {
                    click++;
                    jornada6();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 7 calls jornada7; repeat taps get the LongAlert.
            if (jornada == 7)
            {
                if (click == 0)
                {
                    click++;
                    jornada7();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 8 calls jornada8; repeat taps get the LongAlert.
            if (jornada == 8)
            {
                if (click == 0)
                {
                    click++;
                    jornada8();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 9 calls jornada9 once.
            if (jornada == 9)
            {
                if (click == 0)
                {
                    click++;
                    jornada9();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 10 calls jornada10 once.
            if (jornada == 10)
            {
                if (click == 0)
                {
                    click++;
                    jornada10();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 11 calls jornada11 once.
            if (jornada == 11)
            {
                if (click == 0)
                {
                    click++;
                    jornada11();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 12 calls jornada12 once.
            if (jornada == 12)
            {
                if (click == 0)
                {
                    click++;
                    jornada12();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 13 calls jornada13 once.
            if (jornada == 13)
            {
                if (click == 0)
                {
                    click++;
                    jornada13();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 14 calls jornada14 once.
            if (jornada == 14)
            {
                if (click == 0)
                {
                    click++;
                    jornada14();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // Round 15 calls jornada15, the last of the numbered round methods.
            if (jornada == 15)
            {
                if (click == 0)
                {
                    click++;
                    jornada15();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // From 16 on, the values map to named methods: 16 calls Octavos, 17 Cuartos, 18
            // Semifinales, 19 Puesto and 20 Final.
            if (jornada == 16)
            {
                if (click == 0)
                {
                    click++;
                    Octavos();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // `jornada` 17 calls Cuartos under the same click guard.
            if (jornada == 17)
            {
                if (click == 0)
                {
                    click++;
                    Cuartos();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // `jornada` 18 calls Semifinales under the same click guard.
            if (jornada == 18)
            {
                if (click == 0)
                {
                    click++;
                    Semifinales();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // `jornada` 19 calls Puesto under the same click guard.
            if (jornada == 19)
            {
                if (click == 0)
                {
                    click++;
                    Puesto();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }

            // `jornada` 20 calls Final. No branch follows it, so any `jornada` above 20 or below 1
            // leaves save without effect.
            if (jornada == 20)
            {
                if (click == 0)
                {
                    click++;
                    Final();
                }
                else
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }

                    if (Device.OS == TargetPlatform.iOS)
                    {
                        DependencyService.Get<IMessage>().LongAlert("Espera... Por favor");
                    }
                }
            }
        }
    }
}
