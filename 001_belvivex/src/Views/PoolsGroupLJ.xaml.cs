/*
 * Lists the rounds (jornadas) enabled for a pool group and opens the chosen round for a room. The
 * constructor turns twenty flag arguments into rows, each pairing a date from Settings with a
 * round number, and binds them to the list. A row tap or a button click then opens one of two
 * pages. If the user being viewed matches the logged-in user it opens PoolsGroup, otherwise
 * PoolsGroupSee. Both handlers read the room and user ids the constructor stored.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using belvivex.Models;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace belvivex.Views
{
	public partial class PoolsGroupLJ : ContentPage
	{
        /// <summary>
        /// id holds the logged-in user's id. idUsuario_id holds the user whose round is shown, and
        /// comparing the two picks which page opens. room and idUsuario_crear are passed through
        /// unchanged.
        /// </summary>
        int room, idUsuario_id, idUsuario_crear, id;
        HttpClient clientJornadas;
		/// <summary>
		/// Each jornadaN flag adds its row only when it equals exactly 1; 0, 2 or -1 all skip it.
		/// Rows keep ascending round order.
		/// </summary>
		public PoolsGroupLJ (int rm, int idU_c, int idU_i, int jornada1, int jornada2, int jornada3, int jornada4, int jornada5, int jornada6, int jornada7, int jornada8, int jornada9, int jornada10, int jornada11, int jornada12, int jornada13, int jornada14, int jornada15,
                              int jornada16, int jornada17, int jornada18, int jornada19, int jornada20)
		{
			InitializeComponent ();
            // The id must already be saved in Application properties, because the dictionary
            // indexer throws when the key is absent.
            id = Convert.ToInt32(Application.Current.Properties[Settings.ID_SHARED_PREF]);
            room = rm;
            idUsuario_id = idU_i;
    		idUsuario_crear = idU_c;
            var items = new List<GroupJornadas>();
            // For example, flags 1, 0, 1 with the rest 0 give two rows, with numberJornada 1 and
            // 3.
            if (jornada1 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ1, numberJornada = 1 });
            }
			if(jornada2 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ2, numberJornada = 2 });
            }
			if(jornada3 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ3, numberJornada = 3 });
            }

			if(jornada4 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ4, numberJornada = 4 });
            }

			if(jornada5 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ5, numberJornada = 5 });
            }

			if(jornada6 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ6, numberJornada = 6 });
            }

			if(jornada7 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ7, numberJornada = 7 });
            }
			if(jornada8 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ8, numberJornada = 8 });
            }

			if(jornada9 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ9, numberJornada = 9 });
            }

			if(jornada10 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ10, numberJornada = 10 });
            }

			if(jornada11 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ11, numberJornada = 11 });
            }
			if(jornada12 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ12, numberJornada = 12 });
            }
			if(jornada13 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ13, numberJornada = 13 });
            }
			if(jornada14 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ14, numberJornada = 14 });
            }
			if(jornada15 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaJ15, numberJornada = 15 });
            }
			if(jornada16 == 1)
            {
                // Rounds 16 to 20 take their dates from the stage fields instead of pFechaJ16 to
                // pFechaJ20, though numberJornada keeps counting up.
                items.Add(new GroupJornadas { jornada = Settings.pFechaOctavos, numberJornada = 16 });
            }
			if(jornada17 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaCuartos, numberJornada = 17 });
            }
			if(jornada18 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaSemifinales, numberJornada = 18 });
            }
			if(jornada19 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaPuesto, numberJornada = 19 });
            }
			if(jornada20 == 1)
            {
                items.Add(new GroupJornadas { jornada = Settings.pFechaFinal, numberJornada = 20 });
            }
           


            lvListGroupJornadas.ItemsSource = items;
            // The handler is attached after ItemsSource is set, so filling the list raises no
            // selection.
            lvListGroupJornadas.ItemSelected += LvListGroupJornadas_ItemSelected;
        // The list is built synchronously, so the loader is hidden as soon as the constructor
        // finishes.
        loader.IsRunning = false;
            loader.IsVisible = false;

        }



        async void LvListGroupJornadas_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                  // When the selection is cleared, ListView raises this event again with a null
                  // item. Reading jornada.numberJornada then throws, the empty catch ends it, and
                  // no page opens.
                  var jornada = e.SelectedItem as GroupJornadas;


                 
                    if (idUsuario_id == id)
                    {
                        await Navigation.PushModalAsync(new PoolsGroup(room, idUsuario_crear, jornada.numberJornada));
                    }

                    else
                    {
                            await Navigation.PushModalAsync(new PoolsGroupSee(room, idUsuario_crear, idUsuario_id,jornada.numberJornada));

                }

                // Clearing the selection lets the same row be tapped again, since ItemSelected
                // only fires when the selection changes.
                lvListGroupJornadas.SelectedItem = null;
            jornada = null;
            
        }
            catch
            {
                
            }
        }



        /// <summary>
        /// The button's CommandParameter must hold a boxed int for the cast to succeed.
        /// </summary>
        async void btnJ_Clicked(object sender, EventArgs e)
        {
                            Button j = (Button)sender;
                int jor = (int)j.CommandParameter;
               
                // The TransparentLoading popup is pushed and awaited before the modal page opens,
                // and this method never removes it.
                await Navigation.PushPopupAsync(new TransparentLoading(), true);


                if (idUsuario_id == id)
                {
                    await Navigation.PushModalAsync(new PoolsGroup(room, idUsuario_crear, jor));
                }

                else
                {
                    await Navigation.PushModalAsync(new PoolsGroupSee(room, idUsuario_crear, idUsuario_id, jor));
                }
        }




    }
}
