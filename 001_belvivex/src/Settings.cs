/*
 * Holds the app's configuration as public static fields. These cover Facebook login parameters,
 * server endpoint addresses, key names for locally stored preferences, and sets of date strings
 * for each match round. Every field is mutable and class-wide, so a value assigned anywhere is
 * what every later reader sees. App posts to APP_VERSION for its version check. Nothing here
 * parses, validates or combines the values; they are plain data.
 */
using System;

namespace belvivex
{
    /// <summary>
    /// Declared as a regular class but holds only static members, so an instance carries nothing
    /// beyond what Settings.Name already reaches.
    /// </summary>
    public class Settings
    {

        /// <summary>
        /// This is an in-memory field, so it is false again whenever the process starts. Nothing in
        /// this class reads it from or writes it to storage.
        /// </summary>
        public static bool ISLOGIN_SHARED_PREF = false;
        // Values for the browser
        public static string ClientId = "YOUR_FACEBOOK_APP_ID";    // ClientId from Facebook
        /// <summary>
        /// Scope is one permission string, while ReadPermissions and PublishPermissions are arrays.
        /// The arrays are not readonly, so any code can replace them or their elements, and the
        /// change is seen everywhere.
        /// </summary>
        public static string Scope = "email";
        /// <summary>
        /// OAuth dialog endpoint. RedirectUrl below is the page the dialog sends the browser to
        /// once login finishes.
        /// </summary>
        public static string AuthorizeUrl = "https://www.facebook.com/dialog/oauth/";
        public static string RedirectUrl = "https://www.facebook.com/connect/login_success.html";
        public static string[] ReadPermissions = new string[] { "public_profile", "email" };
        public static string[] PublishPermissions = new string[] { "publish_actions" };

        //actualizar version
        public static string APP_VERSION = "http://quiniela-app.example/Mundial/appVersion.php";

        //URL
        public static string LOGIN = "http://quiniela-app.example/Mundial/cuenta.php";

        /// <summary>
        /// Every endpoint repeats the full host and folder in its own literal, with no shared base
        /// string, so moving the server means editing each field one by one.
        /// </summary>
        public static string NICKNAME ="http://quiniela-app.example/Mundial/nickname.php";

        /// <summary>
        /// Same address as LOGIN, so both names reach one server script.
        /// </summary>
        public static string REGISTER_URL = "http://quiniela-app.example/Mundial/cuenta.php";

        public static string FACEBOOK = "http://quiniela-app.example/Mundial/cuentadefacebook.php";

        public static string PARTIDO_DIA = "http://quiniela-app.example/Mundial/partidodia.php";
        public static string CALENDARIO = "http://quiniela-app.example/Mundial/calendario.php";
        public static string CALENDARIO_FINAL = "http://quiniela-app.example/Mundial/calendarioFinal.php";
        public static string INDIVIDUAL_QUINIELA = "http://quiniela-app.example/Mundial/individualQuiniela.php";
        /// <summary>
        /// Equal to INDIVIDUAL_QUINIELA. Changing only one of the two would send the two kinds of
        /// request to different places.
        /// </summary>
        public static string INDIVIDUAL_CARGAR_PARTIDOS = "http://quiniela-app.example/Mundial/individualQuiniela.php";
        public static string INDIVIDUAL_QUINIELA_RESULT_JSON = "http://quiniela-app.example/Mundial/individualQuinielaResultJson.php";
        public static string POSICIONES = "http://quiniela-app.example/Mundial/posiciones.php";

        public static string PUNTACION_DIVERSION = "http://quiniela-app.example/Mundial/puntacionDiversion.php";
        public static string GROUP = "http://quiniela-app.example/Mundial/group.php";
        public static string UPLOADIMAGE = "http://quiniela-app.example/Mundial/uploadImage.php";
        public static string SCORES = "http://quiniela-app.example/Mundial/scores.php";
        public static string LISTFRIENDS = "http://quiniela-app.example/Mundial/listsFriends.php";
        public static string PLAYVSMACHINE = "http://quiniela-app.example/Mundial/playVsMachine.php";
        public static string PUBLIC = "http://quiniela-app.example/Mundial/public.php";
        public static string REQUEST_PU_AND_PR = "http://quiniela-app.example/Mundial/requestPuAndPr.php";
        public static string NOTIFICATIONS_ALL = "http://quiniela-app.example/Mundial/notificationsAll.php";
        public static string MY_FRIENDS = "http://quiniela-app.example/Mundial/myFriends.php";
        public static string MY_FRIENDS_FACEBOOK = "http://quiniela-app.example/Mundial/myFriendsFacebook.php";
        public static string ONESIGNAL = "http://quiniela-app.example/Mundial/onesignal.php";
        public static string STORE_BELBENIX_KINIS = "http://quiniela-app.example/Mundial/storeBelbenixKinis.php";
        /// <summary>
        /// This one lies outside the folder every other endpoint uses, so a change to that folder
        /// does not cover it.
        /// </summary>
        public static string STORE_BELBENIX = "http://quiniela-app.example/public/index.php";
        public static string ADVERTISEMENTS = "http://quiniela-app.example/Mundial/advertisements.php";
        public static string TIME_JORNADAS = "http://quiniela-app.example/Mundial/timeJornadas.php";
        public static string BUY_PRO = "http://quiniela-app.example/Mundial/buyPro.php";

        // Sharedpref file name
        public static string SHARED_PREF_NAME = "myloginapp";
        /// <summary>
        /// KEY_EMAIL and EMAIL_SHARED_PREF both hold the text "email". Code that uses either one
        /// against the same store reads and writes one shared entry.
        /// </summary>
        public static string KEY_EMAIL = "email";
        public static string KEY_PASSWORD = "password";

        public static string LOGIN_SUCCESS = "Bienvenido";

        //Variables para shared preferences.
        public static string ID_SHARED_PREF = "id";
        /// <summary>
        /// Stored values are found by these key strings, not by the field names. Editing a string
        /// leaves anything saved under the old text out of reach.
        /// </summary>
        public static string EMAIL_SHARED_PREF = "email";
        public static string JORNADA_SHARED_PREF = "jornada";
        public static string COINS_SHARED_PREF = "coins";
        public static string NOMBRE_SHARED_PREF = "nombre";
        public static string FOTO_SHARED_PREF = "foto";
        public static string CUENTA_SHARED_PREF = "cuenta";
        public static string GOOGLE_SHARED_PREF = "google";
        public static string FACEBOOK_SHARED_PREF = "facebook";
        /// <summary>
        /// Only the key name lives here. After FacebookService runs, the Facebook id itself is in
        /// FacebookSaveData.fId.
        /// </summary>
        public static string ID_FACEBOOK_SHARED_PREF = "idFacebook";
        /// <summary>
        /// Likewise, the token value is held in FacebookSaveData.fToken. This field only names
        /// where it would be stored.
        /// </summary>
        public static string TOKEN_FB_SHARED_PREF = "token";
        public static string NOTIFICY_SHARED_PREF = "notificy";
        public static string REQUESTNOTIFICY_SHARED_PREF = "requestnotificy";
        public static string ID_ONESIGNAL_SHARED_PREF = "idOnesignal";
        public static string ID_ONESIGNAL_CLON_SHARED_PREF = "idOnesignalClon";
        public static string STATUS_ONESIGNAL_SHARED_PREF ="statusOnesiganl";

        //Se usa para verificar si ya esta logeado el usuario.
        public static string LOGGEDIN_SHARED_PREF = "loggedin";


        /// <summary>
        /// Written as a time of day followed by a slash-separated date. Nothing here converts it,
        /// so a reader has to parse it with a matching format and culture.
        /// </summary>
        public static string fechaJornadaInicio = "00:00:00 04/01/2018";
        //Se usa para verificar la fecha de la jornada que se esta visualizando
        public static string fechaJornada0 = "";
        /// <summary>
        /// Each numbered round has three strings: the base value, an FQ value and an R value. These
        /// start as empty strings, not null, so a reader sees "" until some code assigns them.
        /// </summary>
        public static string fechaJornada1 = "";
        public static string fechaJornada1FQ = "";
        public static string fechaJornada1R = "";
        public static string fechaJornada2 = "";
        public static string fechaJornada2FQ = "";
        public static string fechaJornada2R = "";
        public static string fechaJornada3 = "";
        public static string fechaJornada3FQ = "";
        public static string fechaJornada3R = "";
        public static string fechaJornada4 = "";
        public static string fechaJornada4FQ = "";
        public static string fechaJornada4R = "";
        public static string fechaJornada5 = "";
        public static string fechaJornada5FQ = "";
        public static string fechaJornada5R = "";
        public static string fechaJornada6 = "";
        public static string fechaJornada6FQ = "";
        public static string fechaJornada6R = "";
        public static string fechaJornada7 = "";
        public static string fechaJornada7FQ = "";
        public static string fechaJornada7R = "";
        public static string fechaJornada8 = "";
        public static string fechaJornada8FQ = "";
        public static string fechaJornada8R = "";
        public static string fechaJornada9 = "";
        public static string fechaJornada9FQ = "";
        public static string fechaJornada9R = "";
        public static string fechaJornada10 = "";
        public static string fechaJornada10FQ = "";
        public static string fechaJornada10R = "";
        public static string fechaJornada11 = "";
        public static string fechaJornada11FQ = "";
        public static string fechaJornada11R = "";
        public static string fechaJornada12 = "";
        public static string fechaJornada12FQ = "";
        public static string fechaJornada12R = "";
        public static string fechaJornada13 = "";
        public static string fechaJornada13FQ = "";
        public static string fechaJornada13R = "";
        public static string fechaJornada14 = "";
        public static string fechaJornada14FQ = "";
        public static string fechaJornada14R = "";
        public static string fechaJornada15 = "";
        public static string fechaJornada15FQ = "";
        public static string fechaJornada15R = "";
        /// <summary>
        /// The knockout stages follow the same three-field pattern of base, FQ and R, and also
        /// start empty.
        /// </summary>
        public static string fechaOctavos = "";
        public static string fechaOctavosFQ = "";
        public static string fechaOctavosR = "";
        public static string fechaCuartos = "";
        public static string fechaCuartosFQ = "";
        public static string fechaCuartosR = "";
        public static string fechaSemifinales = "";
        public static string fechaSemifinalesFQ = "";
        public static string fechaSemifinalesR = "";
        public static string fechaPuesto = "";
        public static string fechaPuestoFQ = "";
        public static string fechaPuestoR = "";
        public static string fechaFinal = "";
        public static string fechaFinalFQ = "";
        public static string fechaFinalR = "";

        /// <summary>
        /// Rounds 18 to 20 are the only round fields with preset values. All of them are on the
        /// same calendar day, in the same time-then-date form as fechaJornadaInicio.
        /// </summary>
        public static string fechaJornada18 = "00:01:00 04/30/2018";
        public static string fechaJornada18FQ = "11:00:00 04/30/2018";
        public static string fechaJornada18R = "12:00:00 04/30/2018";

        public static string fechaJornada19 = "12:01:00 04/30/2018";
        public static string fechaJornada19FQ = "11:00:00 04/30/2018";
        public static string fechaJornada19R = "12:00:00 04/30/2018";

        public static string fechaJornada20 = "10:01:00 04/30/2018";
        public static string fechaJornada20FQ = "11:00:00 04/30/2018";
        public static string fechaJornada20R = "12:00:00 04/30/2018";

        /// <summary>
        /// Integer starting at 0. As a shared static, it keeps its value across page changes until
        /// some code reassigns it.
        /// </summary>
        public static int ON_BACK_PAGE = 0;



        //DATES STRINGS
        public static String rFechaJ1;
        /// <summary>
        /// The fields in this group have no initializer, so they start null, unlike the fecha
        /// fields above. Calling a method on one before it is assigned throws
        /// NullReferenceException.
        /// </summary>
        public static String rFechaJ2;
        public static String rFechaJ3;
        public static String rFechaJ4;
        public static String rFechaJ5;
        public static String rFechaJ6;
        public static String rFechaJ7;
        public static String rFechaJ8;
        public static String rFechaJ9;
        public static String rFechaJ10;
        public static String rFechaJ11;
        public static String rFechaJ12;
        public static String rFechaJ13;
        public static String rFechaJ14;
        public static String rFechaJ15;
        /// <summary>
        /// The stage fields close each group in the same order: Octavos, Cuartos, Semifinales,
        /// Puesto, Final.
        /// </summary>
        public static String rFechaOctavos;
        public static String rFechaCuartos;
        public static String rFechaSemifinales;
        public static String rFechaPuesto;
        public static String rFechaFinal;

        /// <summary>
        /// The r2 group mirrors the r group field for field: fifteen numbered rounds plus five
        /// stage fields, twenty in total, and all null until set.
        /// </summary>
        public static String r2FechaJ1;
        public static String r2FechaJ2;
        public static String r2FechaJ3;
        public static String r2FechaJ4;
        public static String r2FechaJ5;
        public static String r2FechaJ6;
        public static String r2FechaJ7;
        public static String r2FechaJ8;
        public static String r2FechaJ9;
        public static String r2FechaJ10;
        public static String r2FechaJ11;
        public static String r2FechaJ12;
        public static String r2FechaJ13;
        public static String r2FechaJ14;
        public static String r2FechaJ15;
        public static String r2FechaOctavos;
        public static String r2FechaCuartos;
        public static String r2FechaSemifinales;
        public static String r2FechaPuesto;
        public static String r2FechaFinal;

        /// <summary>
        /// The p group has the same twenty-field layout and null start. A round's r, r2 and p
        /// entries are separate fields, so updating one leaves the other two unchanged.
        /// </summary>
        public static String pFechaJ1;
        public static String pFechaJ2;
        public static String pFechaJ3;
        public static String pFechaJ4;
        public static String pFechaJ5;
        public static String pFechaJ6;
        public static String pFechaJ7;
        public static String pFechaJ8;
        public static String pFechaJ9;
        public static String pFechaJ10;
        public static String pFechaJ11;
        public static String pFechaJ12;
        public static String pFechaJ13;
        public static String pFechaJ14;
        public static String pFechaJ15;
        public static String pFechaOctavos;
        public static String pFechaCuartos;
        public static String pFechaSemifinales;
        public static String pFechaPuesto;
        public static String pFechaFinal;
    }

}
