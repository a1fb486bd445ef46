/*
 * Builds the matchday-selection step of creating a public pool. The constructor reads the user's
 * stored name, email, id and photo, gives each of the 17 round buttons a handler that flips a 0/1
 * flag in jornada1–jornada17, and disables the buttons for rounds 1–15 whose FQ deadline in
 * Settings has already passed, and those of rounds 16–17. Tapping btnNext runs BtnNext_Clicked, which needs at least one flag
 * set. It posts the flags with the user and CreatePPu pool values as a form to Settings.PUBLIC,
 * copies a successful reply into CreatePPuRequest, and replaces this modal page with
 * TPListOfFriends. OnSizeAllocated shrinks the grid cells on narrow screens.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;
using belvivex.Models;
using Rg.Plugins.Popup.Extensions;
using System.Globalization;

namespace belvivex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreatePoolsPublicSJ : ContentPage
    {
        /// <summary>
        /// Selection flags for rounds 1–20: 0 means not chosen and 1 means chosen. They start at
        /// the int default 0. jornada1–jornada17 are flipped by the handler of the button with the
        /// same number, and every flag is sent to the server as the string "0" or "1".
        /// </summary>
        public int jornada1;
        public int jornada2;
        public int jornada3;
        public int jornada4;
        public int jornada5;
        public int jornada6;
        public int jornada7;
        public int jornada8;
        public int jornada9;
        public int jornada10;
        public int jornada11;
        public int jornada12;
        public int jornada13;
        public int jornada14;
        public int jornada15;
        public int jornada16;
        public int jornada17;
        public int jornada18;
        public int jornada19;
        public int jornada20;

        /// <summary>
        /// clientCreatePublic is replaced by a new HttpClient on every btnNext tap that gets past
        /// the empty-selection check.
        /// </summary>
        HttpClient clientSendInvites;
        HttpClient clientCreatePublic;

        public int room;

        /// <summary>
        /// User details are read once in the constructor from Application.Current.Properties. They
        /// stay typed as object and become strings through ToString only when the form is built, so
        /// a null entry throws there and the catch in BtnNext_Clicked handles it.
        /// </summary>
        object email;
        object name;
        object id;
        object image;

        /// <summary>
        /// Everything after InitializeComponent sits in one try block, run in this order: user
        /// details, button handlers, then deadline checks. The first failure skips all later steps
        /// and shows one generic alert.
        /// </summary>
        public CreatePoolsPublicSJ()
        {
            InitializeComponent();

            try
            {
                // The Properties indexer throws KeyNotFoundException when a key is absent. That
                // happens before any handler is attached, so the catch runs and no round button,
                // btnGoBack or btnNext responds to taps.
                name = Application.Current.Properties[Settings.NOMBRE_SHARED_PREF];
                email = Application.Current.Properties[Settings.EMAIL_SHARED_PREF];
                id = Application.Current.Properties[Settings.ID_SHARED_PREF];
                image = Application.Current.Properties[Settings.FOTO_SHARED_PREF];

                // Each round button toggles its flag. From 0 it turns the button #e56563 and sets
                // 1; from 1 it turns gray and sets 0, so two taps on btnJ1 give 0 → 1 → 0. The
                // colour is the only on-screen sign of the flag, so the two must change together.
                btnJ1.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada1 == 0)
                    {
                        btnJ1.BackgroundColor = Color.FromHex("#e56563");
                        jornada1 = 1;
                    }
                    else
                    {
                        btnJ1.BackgroundColor = Color.Gray;
                        jornada1 = 0;
                    }
                };
                btnJ2.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada2 == 0)
                    {
                        btnJ2.BackgroundColor = Color.FromHex("#e56563");
                        jornada2 = 1;
                    }
                    else
                    {
                        btnJ2.BackgroundColor = Color.Gray;
                        jornada2 = 0;
                    }
                };
                btnJ3.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada3 == 0)
                    {
                        btnJ3.BackgroundColor = Color.FromHex("#e56563");
                        jornada3 = 1;
                    }
                    else
                    {
                        btnJ3.BackgroundColor = Color.Gray;
                        jornada3 = 0;
                    }
                };
                btnJ4.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada4 == 0)
                    {
                        btnJ4.BackgroundColor = Color.FromHex("#e56563");
                        jornada4 = 1;
                    }
                    else
                    {
                        btnJ4.BackgroundColor = Color.Gray;
                        jornada4 = 0;
                    }
                };
                btnJ5.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada5 == 0)
                    {
                        btnJ5.BackgroundColor = Color.FromHex("#e56563");
                        jornada5 = 1;
                    }
                    else
                    {
                        btnJ5.BackgroundColor = Color.Gray;
                        jornada5 = 0;
                    }
                };
                btnJ6.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada6 == 0)
                    {
                        btnJ6.BackgroundColor = Color.FromHex("#e56563");
                        jornada6 = 1;
                    }
                    else
                    {
                        btnJ6.BackgroundColor = Color.Gray;
                        jornada6 = 0;
                    }
                };
                btnJ7.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada7 == 0)
                    {
                        btnJ7.BackgroundColor = Color.FromHex("#e56563");
                        jornada7 = 1;
                    }
                    else
                    {
                        btnJ7.BackgroundColor = Color.Gray;
                        jornada7 = 0;
                    }
                };
                btnJ8.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada8 == 0)
                    {
                        btnJ8.BackgroundColor = Color.FromHex("#e56563");
                        jornada8 = 1;
                    }
                    else
                    {
                        btnJ8.BackgroundColor = Color.Gray;
                        jornada8 = 0;
                    }
                };
                btnJ9.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada9 == 0)
                    {
                        btnJ9.BackgroundColor = Color.FromHex("#e56563");
                        jornada9 = 1;
                    }
                    else
                    {
                        btnJ9.BackgroundColor = Color.Gray;
                        jornada9 = 0;
                    }
                };
                btnJ10.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada10 == 0)
                    {
                        btnJ10.BackgroundColor = Color.FromHex("#e56563");
                        jornada10 = 1;
                    }
                    else
                    {
                        btnJ10.BackgroundColor = Color.Gray;
                        jornada10 = 0;
                    }
                }; 
                btnJ11.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada11 == 0)
                    {
                        btnJ11.BackgroundColor = Color.FromHex("#e56563");
                        jornada11 = 1;
                    }
                    else
                    {
                        btnJ11.BackgroundColor = Color.Gray;
                        jornada11 = 0;
                    }
                };
                btnJ12.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada12 == 0)
                    {
                        btnJ12.BackgroundColor = Color.FromHex("#e56563");
                        jornada12 = 1;
                    }
                    else
                    {
                        btnJ12.BackgroundColor = Color.Gray;
                        jornada12 = 0;
                    }
                };
                btnJ13.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada13 == 0)
                    {
                        btnJ13.BackgroundColor = Color.FromHex("#e56563");
                        jornada13 = 1;
                    }
                    else
                    {
                        btnJ13.BackgroundColor = Color.Gray;
                        jornada13 = 0;
                    }
                };
                btnJ14.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada14 == 0)
                    {
                        btnJ14.BackgroundColor = Color.FromHex("#e56563");
                        jornada14 = 1;
                    }
                    else
                    {
                        btnJ14.BackgroundColor = Color.Gray;
                        jornada14 = 0;
                    }
                };
                btnJ15.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada15 == 0)
                    {
                        btnJ15.BackgroundColor = Color.FromHex("#e56563");
                        jornada15 = 1;
                    }
                    else
                    {
                        btnJ15.BackgroundColor = Color.Gray;
                        jornada15 = 0;
                    }
                };
                btnJ16.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada16 == 0)
                    {
                        btnJ16.BackgroundColor = Color.FromHex("#e56563");
                        jornada16 = 1;
                    }
                    else
                    {
                        btnJ16.BackgroundColor = Color.Gray;
                        jornada16 = 0;
                    }
                };
                btnJ17.Clicked += (object sender, EventArgs e) =>
                {
                    if (jornada17 == 0)
                    {
                        btnJ17.BackgroundColor = Color.FromHex("#e56563");
                        jornada17 = 1;
                    }
                    else
                    {
                        btnJ17.BackgroundColor = Color.Gray;
                        jornada17 = 0;
                    }
                };

                // btnGoBack is shown only on iOS by the XAML. It closes this modal page without
                // sending anything, and all selections are lost.
                btnGoBack.Clicked += (s, e) =>
                {
                    Navigation.PopModalAsync();
                };
                btnNext.Clicked += BtnNext_Clicked;

                // Deadlines in Settings are strings in exactly this format. In a custom format,
                // '/' and ':' stand for the provider culture's date and time separators, here
                // those of es-MX.
                string format = "HH:mm:ss MM/dd/yyyy";
                CultureInfo provider = new CultureInfo("es-MX");
                DateTime d = DateTime.Now;
                // Formatting now and parsing it back drops the fraction of a second, so
                // 14:05:30.750 becomes 14:05:30. The comparisons below then work in whole seconds,
                // like the parsed deadlines.
                DateTime nowFecha = DateTime.ParseExact(d.ToString(format, provider), format, provider);

                // ParseExact throws FormatException when a Settings string differs from the format
                // in any way, such as a one-digit hour. Every deadline is parsed before any button
                // is disabled, so one malformed string leaves all round buttons enabled and shows
                // the generic alert.
                DateTime f1 = DateTime.ParseExact(Settings.fechaJornada1, format, provider);
                DateTime f1FQ = DateTime.ParseExact(Settings.fechaJornada1FQ, format, provider);
                DateTime f1R = DateTime.ParseExact(Settings.fechaJornada1R, format, provider);

                DateTime f2 = DateTime.ParseExact(Settings.fechaJornada2, format, provider);
                DateTime f2FQ = DateTime.ParseExact(Settings.fechaJornada2FQ, format, provider);
                DateTime f2R = DateTime.ParseExact(Settings.fechaJornada2R, format, provider);

                DateTime f3 = DateTime.ParseExact(Settings.fechaJornada3, format, provider);
                DateTime f3FQ = DateTime.ParseExact(Settings.fechaJornada3FQ, format, provider);
                DateTime f3R = DateTime.ParseExact(Settings.fechaJornada3R, format, provider);

                DateTime f4 = DateTime.ParseExact(Settings.fechaJornada4, format, provider);
                DateTime f4FQ = DateTime.ParseExact(Settings.fechaJornada4FQ, format, provider);
                DateTime f4R = DateTime.ParseExact(Settings.fechaJornada4R, format, provider);

                DateTime f5 = DateTime.ParseExact(Settings.fechaJornada5, format, provider);
                DateTime f5FQ = DateTime.ParseExact(Settings.fechaJornada5FQ, format, provider);
                DateTime f5R = DateTime.ParseExact(Settings.fechaJornada5R, format, provider);

                DateTime f6 = DateTime.ParseExact(Settings.fechaJornada6, format, provider);
                DateTime f6FQ = DateTime.ParseExact(Settings.fechaJornada6FQ, format, provider);
                DateTime f6R = DateTime.ParseExact(Settings.fechaJornada6R, format, provider);

                DateTime f7 = DateTime.ParseExact(Settings.fechaJornada7, format, provider);
                DateTime f7FQ = DateTime.ParseExact(Settings.fechaJornada7FQ, format, provider);
                DateTime f7R = DateTime.ParseExact(Settings.fechaJornada7R, format, provider);

                DateTime f8 = DateTime.ParseExact(Settings.fechaJornada8, format, provider);
                DateTime f8FQ = DateTime.ParseExact(Settings.fechaJornada8FQ, format, provider);
                DateTime f8R = DateTime.ParseExact(Settings.fechaJornada8R, format, provider);

                DateTime f9 = DateTime.ParseExact(Settings.fechaJornada9, format, provider);
                DateTime f9FQ = DateTime.ParseExact(Settings.fechaJornada9FQ, format, provider);
                DateTime f9R = DateTime.ParseExact(Settings.fechaJornada9R, format, provider);

                DateTime f10 = DateTime.ParseExact(Settings.fechaJornada10, format, provider);
                DateTime f10FQ = DateTime.ParseExact(Settings.fechaJornada10FQ, format, provider);
                DateTime f10R = DateTime.ParseExact(Settings.fechaJornada10R, format, provider);

                DateTime f11 = DateTime.ParseExact(Settings.fechaJornada11, format, provider);
                DateTime f11FQ = DateTime.ParseExact(Settings.fechaJornada11FQ, format, provider);
                DateTime f11R = DateTime.ParseExact(Settings.fechaJornada11R, format, provider);

                DateTime f12 = DateTime.ParseExact(Settings.fechaJornada12, format, provider);
                DateTime f12FQ = DateTime.ParseExact(Settings.fechaJornada12FQ, format, provider);
                DateTime f12R = DateTime.ParseExact(Settings.fechaJornada12R, format, provider);

                DateTime f13 = DateTime.ParseExact(Settings.fechaJornada13, format, provider);
                DateTime f13FQ = DateTime.ParseExact(Settings.fechaJornada13FQ, format, provider);
                DateTime f13R = DateTime.ParseExact(Settings.fechaJornada13R, format, provider);

                DateTime f14 = DateTime.ParseExact(Settings.fechaJornada14, format, provider);
                DateTime f14FQ = DateTime.ParseExact(Settings.fechaJornada14FQ, format, provider);
                DateTime f14R = DateTime.ParseExact(Settings.fechaJornada14R, format, provider);

                DateTime f15 = DateTime.ParseExact(Settings.fechaJornada15, format, provider);
                DateTime f15FQ = DateTime.ParseExact(Settings.fechaJornada15FQ, format, provider);
                DateTime f15R = DateTime.ParseExact(Settings.fechaJornada15R, format, provider);

                // A round closes when its FQ time is strictly earlier than now. With nowFecha at
                // 18:00:00, a deadline of 17:59:59 on the same day disables the button, while one
                // of exactly 18:00:00 leaves it enabled. A disabled button cannot be tapped, so
                // its flag stays 0. The check runs only once, while the page is being built.
                if (f1FQ < nowFecha)
                {
                    btnJ1.IsEnabled = false;
                }
                if (f2FQ < nowFecha)
                {
                    btnJ2.IsEnabled = false;
                }
                if (f3FQ < nowFecha)
                {
                    btnJ3.IsEnabled = false;
                }
                if (f4FQ < nowFecha)
                {
                    btnJ4.IsEnabled = false;
                }
                if (f5FQ < nowFecha)
                {
                    btnJ5.IsEnabled = false;
                }
                if (f6FQ < nowFecha)
                {
                    btnJ6.IsEnabled = false;
                }
                if (f7FQ < nowFecha)
                {
                    btnJ7.IsEnabled = false;
                }
                if (f8FQ < nowFecha)
                {
                    btnJ8.IsEnabled = false;
                }
                if (f9FQ < nowFecha)
                {
                    btnJ9.IsEnabled = false;
                }
                if (f10FQ < nowFecha)
                {
                    btnJ10.IsEnabled = false;
                }
                if (f11FQ < nowFecha)
                {
                    btnJ11.IsEnabled = false;
                }
                if (f12FQ < nowFecha)
                {
                    btnJ12.IsEnabled = false;
                }
                if (f13FQ < nowFecha)
                {
                    btnJ13.IsEnabled = false;
                }
                if (f14FQ < nowFecha)
                {
                    btnJ14.IsEnabled = false;
                }
                if (f15FQ < nowFecha)
                {
                    btnJ15.IsEnabled = false;
                }
                // A public pool's picks page (PoolsPublic) has rounds 1–15 only, so 16 and 17 are not offered.
                btnJ16.IsEnabled = false;
                btnJ17.IsEnabled = false;
            }
            catch
            {
                // A constructor cannot await, so the Task this call returns is not awaited, and
                // construction finishes without waiting for the user to close the alert.
                DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
            }
       }

        /// <summary>
        /// Handles btnNext. It first requires at least one chosen round, then shows a loading
        /// popup, posts the form, and branches on the HTTP status and the reply's success field.
        /// Every path after the popup is shown removes it again, so any new exit path must do the
        /// same.
        /// </summary>
        private async void BtnNext_Clicked(object sender, EventArgs e)
        {
            // The tap is blocked only when all twenty flags are 0; one chosen round, such as
            // jornada3 = 1, is enough to go on. Nothing is sent in the blocked case.
            if (jornada1 == 0 && jornada2 == 0 && jornada3 == 0 && jornada4 == 0 && jornada5 == 0 &&
            jornada6 == 0 && jornada7 == 0 && jornada8 == 0 && jornada9 == 0 && jornada10 == 0 && jornada11 == 0 &&
            jornada12 == 0 && jornada13 == 0 && jornada14 == 0 && jornada15 == 0 && jornada16 == 0 && jornada17 == 0 &&
            jornada18 == 0 && jornada19 == 0 && jornada20 == 0)
            {
                await DisplayAlert("¡Lo sentimos!", "Debes selecciona al menos una jornada para continuar", "ok");
            }
            else
            {
                try
                {
                    // This popup is what each later PopPopupAsync removes, so it must be pushed
                    // before any of those calls can run.
                    await Navigation.PushPopupAsync(new TransparentLoading(), true);
                    clientCreatePublic?.Dispose();
                    clientCreatePublic = new HttpClient();
                    // The response is capped at 256000 bytes. HttpClient fails the request when
                    // the buffered body would go past this limit, and that failure lands in the
                    // catch below.
                    clientCreatePublic.MaxResponseContentBufferSize = 256000;

                    var uriCreatePublic = new Uri(Settings.PUBLIC);
                    var contentCreatePublic = string.Empty;

                    // Form fields are sent as application/x-www-form-urlencoded. They are a
                    // createPublic field whose value repeats its key; the user's stored id, email,
                    // name and image; the pool name, prize, coins and buy values from CreatePPu;
                    // then one field per round carrying its flag. With rounds 2 and 5 chosen,
                    // jornada2 and jornada5 carry "1" and the other eighteen carry "0".
                    var values = new[] {
                new KeyValuePair<string, string>("createPublic", "createPublic"),
                new KeyValuePair<string, string>("id", id.ToString()),
                new KeyValuePair<string, string>("email", email.ToString()),
                new KeyValuePair<string, string>("name", name.ToString()),
                new KeyValuePair<string, string>("image", image.ToString()),
                new KeyValuePair<string, string>("namePools", CreatePPu.namePPu),
                new KeyValuePair<string, string>("prize", CreatePPu.prizePPu),
                new KeyValuePair<string, string>("coinsPPu", CreatePPu.coinsPPu.ToString()),
                new KeyValuePair<string, string>("buyPPu", CreatePPu.buyPPu.ToString()),
                new KeyValuePair<string, string>("jornada1", jornada1.ToString()),
                new KeyValuePair<string, string>("jornada2", jornada2.ToString()),
                new KeyValuePair<string, string>("jornada3", jornada3.ToString()),
                new KeyValuePair<string, string>("jornada4", jornada4.ToString()),
                new KeyValuePair<string, string>("jornada5", jornada5.ToString()),
                new KeyValuePair<string, string>("jornada6", jornada6.ToString()),
                new KeyValuePair<string, string>("jornada7", jornada7.ToString()),
                new KeyValuePair<string, string>("jornada8", jornada8.ToString()),
                new KeyValuePair<string, string>("jornada9", jornada9.ToString()),
                new KeyValuePair<string, string>("jornada10", jornada10.ToString()),
                new KeyValuePair<string, string>("jornada11", jornada11.ToString()),
                new KeyValuePair<string, string>("jornada12", jornada12.ToString()),
                new KeyValuePair<string, string>("jornada13", jornada13.ToString()),
                new KeyValuePair<string, string>("jornada14", jornada14.ToString()),
                new KeyValuePair<string, string>("jornada15", jornada15.ToString()),
                new KeyValuePair<string, string>("jornada16", jornada16.ToString()),
                new KeyValuePair<string, string>("jornada17", jornada17.ToString()),
                new KeyValuePair<string, string>("jornada18", jornada18.ToString()),
                new KeyValuePair<string, string>("jornada19", jornada19.ToString()),
                new KeyValuePair<string, string>("jornada20", jornada20.ToString()),
            };

                    // A non-success status skips the body and goes to the generic alert. Network
                    // failures throw and reach the catch instead.
                    var responseCreatePublic = await clientCreatePublic.PostAsync(uriCreatePublic, new FormUrlEncodedContent(values));
                    if (responseCreatePublic.IsSuccessStatusCode)
                    {
                        // The body is parsed as DateCreate. Text that is not valid JSON throws; an
                        // empty body makes DeserializeObject return null, so reading success
                        // throws. Both reach the catch.
                        DateCreate JsonObject = JsonConvert.DeserializeObject<DateCreate>(responseCreatePublic.Content.ReadAsStringAsync().Result);

                        // Only a success value of 1 counts as created. Any other value, such as 0,
                        // shows the alert and stays on this page with the selections kept.
                        if (JsonObject.success == 1)
                        {
                            // The reply is copied into static members of CreatePPuRequest, and
                            // WhereGoFriends.whereGoFriends is set to 1, before TPListOfFriends is
                            // constructed, so those values are already in place for it. The copied
                            // round values come from the server reply, not from this page's flags.
                            WhereGoFriends.whereGoFriends = 1;
                            CreatePPuRequest.idUsuario_crearPPu = JsonObject.idUsuario_crear;
                            CreatePPuRequest.nameCreatePPu = JsonObject.nameCreate;
                            CreatePPuRequest.emailCreatePPu = JsonObject.emailCreate;
                            CreatePPuRequest.namePPu = JsonObject.namePools;
                            CreatePPuRequest.prizePPu = JsonObject.prize;
                            CreatePPuRequest.prizeSPPu = JsonObject.prizeS;
                            CreatePPuRequest.coinsPPu = JsonObject.coins;
                            CreatePPuRequest.roomPPu = JsonObject.room;
                            CreatePPuRequest.jornada1PPu = JsonObject.jornada1;
                            CreatePPuRequest.jornada2PPu = JsonObject.jornada2;
                            CreatePPuRequest.jornada3PPu = JsonObject.jornada3;
                            CreatePPuRequest.jornada4PPu = JsonObject.jornada4;
                            CreatePPuRequest.jornada5PPu = JsonObject.jornada5;
                            CreatePPuRequest.jornada6PPu = JsonObject.jornada6;
                            CreatePPuRequest.jornada7PPu = JsonObject.jornada7;
                            CreatePPuRequest.jornada8PPu = JsonObject.jornada8;
                            CreatePPuRequest.jornada9PPu = JsonObject.jornada9;
                            CreatePPuRequest.jornada10PPu = JsonObject.jornada10;
                            CreatePPuRequest.jornada11PPu = JsonObject.jornada11;
                            CreatePPuRequest.jornada12PPu = JsonObject.jornada12;
                            CreatePPuRequest.jornada13PPu = JsonObject.jornada13;
                            CreatePPuRequest.jornada14PPu = JsonObject.jornada14;
                            CreatePPuRequest.jornada15PPu = JsonObject.jornada15;
                            CreatePPuRequest.jornada16PPu = JsonObject.jornada16;
                            CreatePPuRequest.jornada17PPu = JsonObject.jornada17;

                            // The loading popup is removed first. Then this modal page is popped
                            // and the friends list is pushed as a new modal, so the user lands on
                            // TPListOfFriends rather than back on this page.
                            await Navigation.PopPopupAsync(true);
                            Navigation.PopModalAsync();
                            Navigation.PushModalAsync(new TPListOfFriends());
                        }
                        else
                        {
                            await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                            await Navigation.PopPopupAsync(true);
                        }
                    }
                    else
                    {
                        // The server answered with a non-success status. The popup is removed only
                        // after the user closes the alert.
                        await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                        await Navigation.PopPopupAsync(true);
                    }
                }
                catch
                {
                    // Exceptions from building the form, sending the request, or reading and
                    // parsing the reply all end here. The popup is removed after the alert is
                    // closed.
                    await DisplayAlert("¡Lo sentimos!", "Tenemos un problema. Por favor intenta mas tarde", "Ok");
                    await Navigation.PopPopupAsync(true);
                }
            }
        }

        /// <summary>
        /// Sets the grid cell size from the page size. Only a width from 320 up to but not
        /// including 375, with a height of at least 500, changes anything. Wider pages and smaller
        /// ones keep the 70-unit cells from the XAML.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            Device.OnPlatform(iOS: () =>
            {
                if (width >= 414)
                {
                }
                else if (width >= 375)
                {
                }
                else if (width >= 320 && height >= 500)
                {
                    // Cutting each cell from 70 to 60 makes the four columns 240 wide instead of
                    // 280. On a 320-wide page the 20 padding on each side leaves exactly 280,
                    // which 70-unit cells would fill edge to edge. The grid height falls from 350
                    // to 300. No branch sets 70 back, so once applied these sizes stay for the
                    // life of the page, even if a later call reports a wider size.
                    rHeight1.Height = 60;
                    rHeight2.Height = 60;
                    rHeight3.Height = 60;
                    rHeight4.Height = 60;
                    rHeight5.Height = 60;
                    cWidth1.Width = 60;
                    cWidth2.Width = 60;
                    cWidth3.Width = 60;
                    cWidth4.Width = 60;
                    // On iOS the title font is also set to the Large named size, the size the XAML
                    // already gives it.
                    lbTitleSJ.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
                }
                else
                {
                }
            }, Android: () =>
            {
                if (width >= 414)
                {
                }
                else if (width >= 375)
                {
                }
                else if (width >= 320 && height >= 500)
                {
                    // Android gets the same cell sizes as iOS but leaves the title font as it is.
                    rHeight1.Height = 60;
                    rHeight2.Height = 60;
                    rHeight3.Height = 60;
                    rHeight4.Height = 60;
                    rHeight5.Height = 60;
                    cWidth1.Width = 60;
                    cWidth2.Width = 60;
                    cWidth3.Width = 60;
                    cWidth4.Width = 60;
                }
                else
                {
                }
            });
        }
    }

}
