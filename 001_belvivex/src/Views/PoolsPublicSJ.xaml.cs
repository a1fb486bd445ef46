/*
 * Builds a selectable list of numbered jornadas from seventeen flags and opens a detail page for
 * whichever one the user taps. The constructor keeps the creator id and room for later use, loads
 * the current user id from the application properties, turns every flag equal to 1 into a list
 * row, binds the rows and hides the loader. The click handler reads the tapped button's
 * CommandParameter as the jornada number, shows a transparent loading popup, then pushes
 * PoolsPublic modally with the stored creator id, room and that number.
 */
using System;
using System.Collections.Generic;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using belvivex.Models;

namespace belvivex.Views
{
	public partial class PoolsPublicSJ : ContentPage
	{
		/// <summary>
		/// room and idUsuario_crear are set only in the constructor and read back in btnJ_Clicked.
		/// </summary>
		int room,idUsuario_id,idUsuario_crear,id;
		public PoolsPublicSJ (int idU_c,string nP,int p,string pS, int rm,int c,int tC,int j1,int j2,int j3,int j4,int j5,int j6,int j7,int j8,int j9,int j10,int j11,int j12,int j13,int j14,int j15,int j16,int j17)
		{			

			InitializeComponent ();
			// The Properties indexer throws if the key is absent, and Convert.ToInt32 throws if
			// the stored value cannot be converted.
			id = Convert.ToInt32(Application.Current.Properties [Settings.ID_SHARED_PREF]);
			room = rm;
			idUsuario_crear = idU_c;

			List<PublicJornadas> jornada = new List<PublicJornadas> ();
			// A flag counts only when it is exactly 1, and rows stay in ascending order; for
			// example, j2=1 and j5=1 with all others 0 gives two rows numbered 2 and 5, while no
			// flag at 1 leaves the list empty.
			if (j1==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 1" ,numberJornada =(1)}); }
			if (j2==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 2" ,numberJornada =(2)}); }
			if (j3==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 3",numberJornada =(3) }); }
			if (j4==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 4",numberJornada =(4) }); }
			if (j5==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 5",numberJornada =(5) }); }
			if (j6==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 6",numberJornada =(6) }); }
			if (j7==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 7",numberJornada =(7) }); }
			if (j8==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 8",numberJornada =(8) }); }
			if (j9==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 9",numberJornada =(9) }); }
			if (j10==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 10",numberJornada =(10) }); }
			if (j11==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 11",numberJornada =(11) }); }
			if (j12==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 12",numberJornada =(12) }); }
			if (j13==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 13",numberJornada =(13) }); }
			if (j14==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 14",numberJornada =(14) }); }
			if (j15==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 15",numberJornada =(15) }); }
			if (j16==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 16",numberJornada =(16) }); }
			if (j17==1) { jornada.Add (new PublicJornadas { jornada = "Jornada 17",numberJornada =(17) }); }
			lvListPublicJornadas.ItemsSource = jornada;
			// The loader is hidden only after ItemsSource is set.
			loader.IsRunning = false;
			loader.IsVisible = false;
		}
		async void btnJ_Clicked (object sender, System.EventArgs e)
		{
			var button = (Button)sender;
			// This unboxing cast throws InvalidCastException unless CommandParameter holds a boxed
			// int.
			var Item = (int)button.CommandParameter;
			// The popup is awaited first, so it is already shown when the modal page is pushed.
			await Navigation.PushPopupAsync (new TransparentLoading () ,true);
			await Navigation.PushModalAsync (new PoolsPublic (idUsuario_crear, room,Item));
		}
}
}
