/*
 * Parses twenty groups of schedule timestamps, stored as strings on Settings, and writes Spanish
 * date labels back to Settings for each group. Both methods read three inputs per group (a plain
 * key, an FQ key and an R key) with one exact pattern and the es-MX culture. They then format the
 * R value twice and the FQ value once into the rFecha, r2Fecha and pFecha settings.
 * DateConvertTextMainToLogin does the same work and then replaces the application's main page
 * based on a stored IsLoggedIn flag. State is shared only through static Settings members and
 * Application.Current, so the label settings match the latest inputs only after one of these
 * methods has run.
 */
using System;
using Acr.UserDialogs;
using Xamarin.Forms;
using System.Globalization;
using belvivex.Views;

namespace belvivex.Models
{
    /// <summary>
    /// Has no fields. Each method builds its own pattern and culture locally, so an instance keeps
    /// no state between calls.
    /// </summary>
    public class JornadasModel
    {
        /// <summary>
        /// Marked async but awaits nothing, so the whole body runs synchronously on the calling
        /// thread before the call returns. Being async void, it returns no Task: an exception from
        /// a parse is not delivered through a return value but raised on the current
        /// synchronization context.
        /// </summary>
        public  async void DateConvertText()
        {
            // Every input must match this exact pattern: a 24-hour time, one space, then the month
            // before the day and a four-digit year. A date part starting 03/04 is read as the
            // fourth day of the third month, not the third day of the fourth, and an hour of 19
            // means seven in the evening. Extra, missing or reordered parts make ParseExact throw
            // FormatException.
            string format = "HH:mm:ss MM/dd/yyyy";
            // In the pattern, '/' and ':' stand for this culture's date and time separators, so
            // inputs must use es-MX's separators. The culture also supplies the Spanish weekday
            // and month names used by the output formats below. A new CultureInfo is built on
            // every call.
            var culture = new CultureInfo("es-MX");

            // Inputs are read straight from Settings. A null value makes ParseExact throw
            // ArgumentNullException, and a non-matching one throws FormatException. Every parse in
            // this method runs before the first write to Settings, so a failure on any of the
            // sixty inputs leaves all the label settings unchanged.
            DateTime dateJ1 = DateTime.ParseExact(Settings.fechaJornada1, format, culture);

            // The FQ value of each group is the only source of that group's pFecha label.
            DateTime dateJ1Pago = DateTime.ParseExact(Settings.fechaJornada1FQ, format, culture);

            // The R value of each group is the source of both its rFecha and its r2Fecha label.
            DateTime dateJ1Results = DateTime.ParseExact(Settings.fechaJornada1R, format, culture);

            // Groups 2 to 15 repeat group 1's three reads with the key number changed; each key
            // must hold a string in the pattern above.
            DateTime dateJ2 = DateTime.ParseExact(Settings.fechaJornada2, format, culture);

            DateTime dateJ2Pago = DateTime.ParseExact(Settings.fechaJornada2FQ, format, culture);

            DateTime dateJ2Results = DateTime.ParseExact(Settings.fechaJornada2R, format, culture);

            DateTime dateJ3 = DateTime.ParseExact(Settings.fechaJornada3, format, culture);

            DateTime dateJ3Pago = DateTime.ParseExact(Settings.fechaJornada3FQ, format, culture);

            DateTime dateJ3Results = DateTime.ParseExact(Settings.fechaJornada3R, format, culture);

            DateTime dateJ4 = DateTime.ParseExact(Settings.fechaJornada4, format, culture);

            DateTime dateJ4Pago = DateTime.ParseExact(Settings.fechaJornada4FQ, format, culture);

            DateTime dateJ4Results = DateTime.ParseExact(Settings.fechaJornada4R, format, culture);

            DateTime dateJ5 = DateTime.ParseExact(Settings.fechaJornada5, format, culture);

            DateTime dateJ5Pago = DateTime.ParseExact(Settings.fechaJornada5FQ, format, culture);

            DateTime dateJ5Results = DateTime.ParseExact(Settings.fechaJornada5R, format, culture);

            DateTime dateJ6 = DateTime.ParseExact(Settings.fechaJornada6, format, culture);

            DateTime dateJ6Pago = DateTime.ParseExact(Settings.fechaJornada6FQ, format, culture);

            DateTime dateJ6Results = DateTime.ParseExact(Settings.fechaJornada6R, format, culture);

            DateTime dateJ7 = DateTime.ParseExact(Settings.fechaJornada7, format, culture);

            DateTime dateJ7Pago = DateTime.ParseExact(Settings.fechaJornada7FQ, format, culture);

            DateTime dateJ7Results = DateTime.ParseExact(Settings.fechaJornada7R, format, culture);

            DateTime dateJ8 = DateTime.ParseExact(Settings.fechaJornada8, format, culture);

            DateTime dateJ8Pago = DateTime.ParseExact(Settings.fechaJornada8FQ, format, culture);

            DateTime dateJ8Results = DateTime.ParseExact(Settings.fechaJornada8R, format, culture);

            DateTime dateJ9 = DateTime.ParseExact(Settings.fechaJornada9, format, culture);

            DateTime dateJ9Pago = DateTime.ParseExact(Settings.fechaJornada9FQ, format, culture);

            DateTime dateJ9Results = DateTime.ParseExact(Settings.fechaJornada9R, format, culture);

            DateTime dateJ10 = DateTime.ParseExact(Settings.fechaJornada10, format, culture);

            DateTime dateJ10Pago = DateTime.ParseExact(Settings.fechaJornada10FQ, format, culture);

            DateTime dateJ10Results = DateTime.ParseExact(Settings.fechaJornada10R, format, culture);

            DateTime dateJ11 = DateTime.ParseExact(Settings.fechaJornada11, format, culture);

            DateTime dateJ11Pago = DateTime.ParseExact(Settings.fechaJornada11FQ, format, culture);

            DateTime dateJ11Results = DateTime.ParseExact(Settings.fechaJornada11R, format, culture);

            DateTime dateJ12 = DateTime.ParseExact(Settings.fechaJornada12, format, culture);

            DateTime dateJ12Pago = DateTime.ParseExact(Settings.fechaJornada12FQ, format, culture);

            DateTime dateJ12Results = DateTime.ParseExact(Settings.fechaJornada12R, format, culture);

            DateTime dateJ13 = DateTime.ParseExact(Settings.fechaJornada13, format, culture);

            DateTime dateJ13Pago = DateTime.ParseExact(Settings.fechaJornada13FQ, format, culture);

            DateTime dateJ13Results = DateTime.ParseExact(Settings.fechaJornada13R, format, culture);

            DateTime dateJ14 = DateTime.ParseExact(Settings.fechaJornada14, format, culture);

            DateTime dateJ14Pago = DateTime.ParseExact(Settings.fechaJornada14FQ, format, culture);

            DateTime dateJ14Results = DateTime.ParseExact(Settings.fechaJornada14R, format, culture);

            DateTime dateJ15 = DateTime.ParseExact(Settings.fechaJornada15, format, culture);

            DateTime dateJ15Pago = DateTime.ParseExact(Settings.fechaJornada15FQ, format, culture);

            DateTime dateJ15Results = DateTime.ParseExact(Settings.fechaJornada15R, format, culture);

            // From group 16 the Settings keys stop being numbered. Groups 16 to 20 read the
            // Octavos, Cuartos, Semifinales, Puesto and Final keys, in that order, while the local
            // variables keep counting from dateJ16 to dateJ20.
            DateTime dateJ16 = DateTime.ParseExact(Settings.fechaOctavos, format, culture);

            DateTime dateJ16Pago = DateTime.ParseExact(Settings.fechaOctavosFQ, format, culture);

            DateTime dateJ16Results = DateTime.ParseExact(Settings.fechaOctavosR, format, culture);

            DateTime dateJ17 = DateTime.ParseExact(Settings.fechaCuartos, format, culture);

            DateTime dateJ17Pago = DateTime.ParseExact(Settings.fechaCuartosFQ, format, culture);

            DateTime dateJ17Results = DateTime.ParseExact(Settings.fechaCuartosR, format, culture);

            DateTime dateJ18 = DateTime.ParseExact(Settings.fechaSemifinales, format, culture);

            DateTime dateJ18Pago = DateTime.ParseExact(Settings.fechaSemifinalesFQ, format, culture);

            DateTime dateJ18Results = DateTime.ParseExact(Settings.fechaSemifinalesR, format, culture);

            DateTime dateJ19 = DateTime.ParseExact(Settings.fechaPuesto, format, culture);

            DateTime dateJ19Pago = DateTime.ParseExact(Settings.fechaPuestoFQ, format, culture);

            DateTime dateJ19Results = DateTime.ParseExact(Settings.fechaPuestoR, format, culture);

            // Last group of inputs; once this parse succeeds, all later steps only format and
            // assign.
            DateTime dateJ20 = DateTime.ParseExact(Settings.fechaFinal, format, culture);

            DateTime dateJ20Pago = DateTime.ParseExact(Settings.fechaFinalFQ, format, culture);

            DateTime dateJ20Results = DateTime.ParseExact(Settings.fechaFinalR, format, culture);

            // Literal words are quoted so the formatter copies them as they are. Left unquoted,
            // the d in de would be read as a day specifier, and letters in Resultados such as s
            // and d would be read as seconds and day. dddd gives the full Spanish weekday name, dd
            // the day padded to two digits, and MMMM the full Spanish month name. The trailing
            // space is kept in the stored string. For an R value on the fourth of March this
            // yields Resultados, the weekday name, 04 de marzo and a space.
            Settings.rFechaJ1 = dateJ1Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            // Same date and layout as the line above without the leading word. The time of day
            // parsed from the input appears in neither label.
            Settings.r2FechaJ1 = dateJ1Results.ToString("dddd dd 'de' MMMM ", culture);
            // Holds only the day and month, with no weekday, year or time. An FQ value whose date
            // part is 03/04 becomes "04 de marzo " with its trailing space; a day of 9 becomes 09
            // because dd pads.
            Settings.pFechaJ1 = dateJ1Pago.ToString("dd 'de' MMMM ", culture);

            // Each numbered group writes the same three formats to its own rFechaJ, r2FechaJ and
            // pFechaJ keys, using only that group's R and FQ values.
            Settings.rFechaJ2 = dateJ2Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ2 = dateJ2Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ2 = dateJ2Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ3 = dateJ3Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ3 = dateJ3Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ3 = dateJ3Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ4 = dateJ4Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ4 = dateJ4Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ4 = dateJ4Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ5 = dateJ5Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ5 = dateJ5Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ5 = dateJ5Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ6 = dateJ6Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ6 = dateJ6Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ6 = dateJ6Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ7 = dateJ7Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ7 = dateJ7Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ7 = dateJ7Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ8 = dateJ8Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ8 = dateJ8Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ8 = dateJ8Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ9 = dateJ9Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ9 = dateJ9Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ9 = dateJ9Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ10 = dateJ10Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ10 = dateJ10Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ10 = dateJ10Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ11 = dateJ11Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ11 = dateJ11Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ11 = dateJ11Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ12 = dateJ12Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ12 = dateJ12Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ12 = dateJ12Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ13 = dateJ13Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ13 = dateJ13Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ13 = dateJ13Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ14 = dateJ14Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ14 = dateJ14Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ14 = dateJ14Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ15 = dateJ15Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ15 = dateJ15Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ15 = dateJ15Pago.ToString("dd 'de' MMMM ", culture);

            // Output mirrors the input mapping: group 16 writes the Octavos labels, 17 Cuartos, 18
            // Semifinales, 19 Puesto and 20 Final, each from the keys it was parsed from.
            Settings.rFechaOctavos = dateJ16Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaOctavos = dateJ16Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaOctavos = dateJ16Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaCuartos = dateJ17Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaCuartos = dateJ17Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaCuartos = dateJ17Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaSemifinales = dateJ18Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaSemifinales = dateJ18Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaSemifinales = dateJ18Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaPuesto = dateJ19Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaPuesto = dateJ19Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaPuesto = dateJ19Pago.ToString("dd 'de' MMMM ", culture);

            // Final write of this method. After it the method returns without any navigation,
            // which is the only difference from DateConvertTextMainToLogin.
            Settings.rFechaFinal = dateJ20Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaFinal = dateJ20Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaFinal = dateJ20Pago.ToString("dd 'de' MMMM ", culture);
        }

        /// <summary>
        /// Repeats DateConvertText step for step and then chooses the main page. A change to a
        /// pattern, key or format in one method is not carried into the other. It also awaits
        /// nothing, so the page switch happens synchronously within the call. If any parse throws,
        /// the method stops before navigation is reached and the current page stays in place.
        /// </summary>
        public async void DateConvertTextMainToLogin()
        {
            // Same input pattern as in DateConvertText. Both methods read the same Settings keys,
            // so their patterns must agree with the stored strings.
            string format = "HH:mm:ss MM/dd/yyyy";
            // es-MX again supplies the separators for parsing and the Spanish names for the labels
            // written below.
            var culture = new CultureInfo("es-MX");


            // As in the other method, all sixty parses come before any write. A bad or null input
            // therefore blocks both the label updates and the page switch.
            DateTime dateJ1 = DateTime.ParseExact(Settings.fechaJornada1, format, culture);

            // The FQ result of each group feeds only that group's pFecha label.
            DateTime dateJ1Pago = DateTime.ParseExact(Settings.fechaJornada1FQ, format, culture);

            // The R result of each group feeds both that group's rFecha and r2Fecha labels.
            DateTime dateJ1Results = DateTime.ParseExact(Settings.fechaJornada1R, format, culture);

            DateTime dateJ2 = DateTime.ParseExact(Settings.fechaJornada2, format, culture);

            DateTime dateJ2Pago = DateTime.ParseExact(Settings.fechaJornada2FQ, format, culture);

            DateTime dateJ2Results = DateTime.ParseExact(Settings.fechaJornada2R, format, culture);

            DateTime dateJ3 = DateTime.ParseExact(Settings.fechaJornada3, format, culture);

            DateTime dateJ3Pago = DateTime.ParseExact(Settings.fechaJornada3FQ, format, culture);

            DateTime dateJ3Results = DateTime.ParseExact(Settings.fechaJornada3R, format, culture);

            DateTime dateJ4 = DateTime.ParseExact(Settings.fechaJornada4, format, culture);

            DateTime dateJ4Pago = DateTime.ParseExact(Settings.fechaJornada4FQ, format, culture);

            DateTime dateJ4Results = DateTime.ParseExact(Settings.fechaJornada4R, format, culture);

            DateTime dateJ5 = DateTime.ParseExact(Settings.fechaJornada5, format, culture);

            DateTime dateJ5Pago = DateTime.ParseExact(Settings.fechaJornada5FQ, format, culture);

            DateTime dateJ5Results = DateTime.ParseExact(Settings.fechaJornada5R, format, culture);

            DateTime dateJ6 = DateTime.ParseExact(Settings.fechaJornada6, format, culture);

            DateTime dateJ6Pago = DateTime.ParseExact(Settings.fechaJornada6FQ, format, culture);

            DateTime dateJ6Results = DateTime.ParseExact(Settings.fechaJornada6R, format, culture);

            DateTime dateJ7 = DateTime.ParseExact(Settings.fechaJornada7, format, culture);

            DateTime dateJ7Pago = DateTime.ParseExact(Settings.fechaJornada7FQ, format, culture);

            DateTime dateJ7Results = DateTime.ParseExact(Settings.fechaJornada7R, format, culture);

            DateTime dateJ8 = DateTime.ParseExact(Settings.fechaJornada8, format, culture);

            DateTime dateJ8Pago = DateTime.ParseExact(Settings.fechaJornada8FQ, format, culture);

            DateTime dateJ8Results = DateTime.ParseExact(Settings.fechaJornada8R, format, culture);

            DateTime dateJ9 = DateTime.ParseExact(Settings.fechaJornada9, format, culture);

            DateTime dateJ9Pago = DateTime.ParseExact(Settings.fechaJornada9FQ, format, culture);

            DateTime dateJ9Results = DateTime.ParseExact(Settings.fechaJornada9R, format, culture);

            DateTime dateJ10 = DateTime.ParseExact(Settings.fechaJornada10, format, culture);

            DateTime dateJ10Pago = DateTime.ParseExact(Settings.fechaJornada10FQ, format, culture);

            DateTime dateJ10Results = DateTime.ParseExact(Settings.fechaJornada10R, format, culture);

            DateTime dateJ11 = DateTime.ParseExact(Settings.fechaJornada11, format, culture);

            DateTime dateJ11Pago = DateTime.ParseExact(Settings.fechaJornada11FQ, format, culture);

            DateTime dateJ11Results = DateTime.ParseExact(Settings.fechaJornada11R, format, culture);

            DateTime dateJ12 = DateTime.ParseExact(Settings.fechaJornada12, format, culture);

            DateTime dateJ12Pago = DateTime.ParseExact(Settings.fechaJornada12FQ, format, culture);

            DateTime dateJ12Results = DateTime.ParseExact(Settings.fechaJornada12R, format, culture);

            DateTime dateJ13 = DateTime.ParseExact(Settings.fechaJornada13, format, culture);

            DateTime dateJ13Pago = DateTime.ParseExact(Settings.fechaJornada13FQ, format, culture);

            DateTime dateJ13Results = DateTime.ParseExact(Settings.fechaJornada13R, format, culture);

            DateTime dateJ14 = DateTime.ParseExact(Settings.fechaJornada14, format, culture);

            DateTime dateJ14Pago = DateTime.ParseExact(Settings.fechaJornada14FQ, format, culture);

            DateTime dateJ14Results = DateTime.ParseExact(Settings.fechaJornada14R, format, culture);

            DateTime dateJ15 = DateTime.ParseExact(Settings.fechaJornada15, format, culture);

            DateTime dateJ15Pago = DateTime.ParseExact(Settings.fechaJornada15FQ, format, culture);

            DateTime dateJ15Results = DateTime.ParseExact(Settings.fechaJornada15R, format, culture);

            // Groups 16 to 20 read the Octavos, Cuartos, Semifinales, Puesto and Final keys, while
            // the local names keep counting from dateJ16.
            DateTime dateJ16 = DateTime.ParseExact(Settings.fechaOctavos, format, culture);

            DateTime dateJ16Pago = DateTime.ParseExact(Settings.fechaOctavosFQ, format, culture);

            DateTime dateJ16Results = DateTime.ParseExact(Settings.fechaOctavosR, format, culture);

            DateTime dateJ17 = DateTime.ParseExact(Settings.fechaCuartos, format, culture);

            DateTime dateJ17Pago = DateTime.ParseExact(Settings.fechaCuartosFQ, format, culture);

            DateTime dateJ17Results = DateTime.ParseExact(Settings.fechaCuartosR, format, culture);

            DateTime dateJ18 = DateTime.ParseExact(Settings.fechaSemifinales, format, culture);

            DateTime dateJ18Pago = DateTime.ParseExact(Settings.fechaSemifinalesFQ, format, culture);

            DateTime dateJ18Results = DateTime.ParseExact(Settings.fechaSemifinalesR, format, culture);

            DateTime dateJ19 = DateTime.ParseExact(Settings.fechaPuesto, format, culture);

            DateTime dateJ19Pago = DateTime.ParseExact(Settings.fechaPuestoFQ, format, culture);

            DateTime dateJ19Results = DateTime.ParseExact(Settings.fechaPuestoR, format, culture);

            DateTime dateJ20 = DateTime.ParseExact(Settings.fechaFinal, format, culture);

            DateTime dateJ20Pago = DateTime.ParseExact(Settings.fechaFinalFQ, format, culture);

            DateTime dateJ20Results = DateTime.ParseExact(Settings.fechaFinalR, format, culture);

            // Format strings are identical to those in DateConvertText, so both methods store the
            // same text for the same inputs.
            Settings.rFechaJ1 = dateJ1Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ1 = dateJ1Results.ToString("dddd dd 'de' MMMM ", culture);
            // Day and month only; for example, a payment value on the ninth of a month renders as
            // "09 de " followed by the month name and a space.
            Settings.pFechaJ1 = dateJ1Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ2 = dateJ2Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ2 = dateJ2Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ2 = dateJ2Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ3 = dateJ3Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ3 = dateJ3Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ3 = dateJ3Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ4 = dateJ4Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ4 = dateJ4Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ4 = dateJ4Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ5 = dateJ5Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ5 = dateJ5Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ5 = dateJ5Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ6 = dateJ6Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ6 = dateJ6Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ6 = dateJ6Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ7 = dateJ7Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ7 = dateJ7Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ7 = dateJ7Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ8 = dateJ8Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ8 = dateJ8Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ8 = dateJ8Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ9 = dateJ9Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ9 = dateJ9Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ9 = dateJ9Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ10 = dateJ10Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ10 = dateJ10Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ10 = dateJ10Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ11 = dateJ11Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ11 = dateJ11Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ11 = dateJ11Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ12 = dateJ12Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ12 = dateJ12Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ12 = dateJ12Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ13 = dateJ13Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ13 = dateJ13Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ13 = dateJ13Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ14 = dateJ14Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ14 = dateJ14Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ14 = dateJ14Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaJ15 = dateJ15Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaJ15 = dateJ15Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaJ15 = dateJ15Pago.ToString("dd 'de' MMMM ", culture);

            // Named groups write to the matching Octavos, Cuartos, Semifinales, Puesto and Final
            // label keys, in the same order as they were parsed.
            Settings.rFechaOctavos = dateJ16Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaOctavos = dateJ16Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaOctavos = dateJ16Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaCuartos = dateJ17Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaCuartos = dateJ17Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaCuartos = dateJ17Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaSemifinales = dateJ18Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaSemifinales = dateJ18Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaSemifinales = dateJ18Pago.ToString("dd 'de' MMMM ", culture);

            Settings.rFechaPuesto = dateJ19Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaPuesto = dateJ19Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaPuesto = dateJ19Pago.ToString("dd 'de' MMMM ", culture);

            // Last label write; only after it does the method read the login flag, so every label
            // is stored before a page is created.
            Settings.rFechaFinal = dateJ20Results.ToString("'Resultados' dddd dd 'de' MMMM ", culture);
            Settings.r2FechaFinal = dateJ20Results.ToString("dddd dd 'de' MMMM ", culture);
            Settings.pFechaFinal = dateJ20Pago.ToString("dd 'de' MMMM ", culture);

            // ContainsKey is checked first because reading the indexer for a missing key throws
            // KeyNotFoundException; && skips the read when the key is absent. The stored value is
            // cast directly to bool, so a value of any other type throws InvalidCastException. A
            // missing key and a stored false both take the else branch.
            if (Application.Current.Properties.ContainsKey("IsLoggedIn") && ((bool)Application.Current.Properties["IsLoggedIn"]))
            {
                // Replaces the application's root page with a new MainPage instance. This runs
                // after every label is written, so the updated strings are already in Settings
                // when the page is constructed.
                App.Current.MainPage = new MainPage();
            }
            else
            {
                // Taken when the flag is missing or false. Main is a different page type from
                // MainPage above, and a fresh instance is created on each call.
                App.Current.MainPage = new Main();
            }
        }
    }
}
