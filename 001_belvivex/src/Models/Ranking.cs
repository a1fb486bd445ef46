/*
 * Models for upcoming fixtures, the user's own score, the overall ranking and per-group
 * scoreboards, all filled from JSON. Two properties reshape their text when read, so what a
 * binding shows differs from what was deserialized. Group data comes in two shapes: MyScoreGroup
 * carries the creator id and a nested list of members, while ListScoreGroup is the flat summary
 * without members.
 */
using System;
using System.Collections.Generic;

namespace belvivex.Models
{
    public class Match
    {
        /// <summary>
        /// Backing fields for schedule; mes and minutos are scratch values that are rebuilt on
        /// every read.
        /// </summary>
        private string mes;
        private string minutos;
        private string sle = "schedule";

        public string local { get; set; }
        public string visitor { get; set; }
        /// <summary>
        /// Typed as object, so whatever JSON token arrives (number, string or null) is kept without
        /// conversion.
        /// </summary>
        public object local_goals { get; set; }
        public object visitor_goals { get; set; }
        /// <summary>
        /// Parses the stored text with Convert.ToDateTime and rebuilds it as day, Spanish month
        /// name, year, hour and minutes. For example, a value that parses to 4 March 2017 19:00
        /// reads back as "4 Marzo 2017 19:00". The hour is not zero-padded, so 9 o'clock shows as
        /// "9".
        /// </summary>
        public string schedule
        {
            get
            {
                DateTime date = Convert.ToDateTime(sle);
                if (date.Month == 1)
                {
                    mes = "Enero";
                }
                if (date.Month == 2)
                {
                    mes = "Febrero";
                }
                if (date.Month == 3)
                {
                    mes = "Marzo";
                }
                if (date.Month == 4)
                {
                    mes = "Abril";
                }
                if (date.Month == 5)
                {
                    mes = "Mayo";
                }
                if (date.Month == 6)
                {
                    mes = "Junio";
                }
                if (date.Month == 7)
                {
                    mes = "Julio";
                }
                if (date.Month == 8)
                {
                    mes = "Agosto";
                }
                if (date.Month == 9)
                {
                    mes = "Septiembre";
                }
                if (date.Month == 10)
                {
                    mes = "Octubre";
                }
                if (date.Month == 11)
                {
                    mes = "Noviembre";
                }
                if (date.Month == 12)
                {
                    mes = "Diciembre";
                }
                // Minutes from 10 are shown as they are; others get a leading 0, so minute 0
                // becomes "00".
                if (date.Minute >= 10)
                {
                    minutos = date.Minute.ToString();
                }
                else
                {
                    minutos = "0"+date.Minute;
                }
                return date.Day + " " + mes + " " + date.Year + " " + date.Hour + ":" + minutos;
            }
            set
            {
                sle = value;
            }
        }
        public string local_shield { get; set; }
        public string visitor_shield { get; set; }
    }

    public class Matches
    {
        public List<Match> match { get; set; }
    }

    public class MyScore
    {
        public string points { get; set; }
        public string success { get; set; }
        public string fail { get; set; }
        public string rank { get; set; }
    }
    public class MyScores
    {
        public List<MyScore> score { get; set; }
    }

    public class Rank
    {
        public string rank { get; set; }
        public string nombre { get; set; }
        private string pts = "puntos";
        /// <summary>
        /// The getter appends " pts" to the stored value, so a deserialized "12" reads back as "12
        /// pts". The setter stores the raw text.
        /// </summary>
        public string puntos
        {
            get
            {
                return pts+" pts";
                
            }
            set
            {
                pts = value;
            }
        }
    }
    public class Ranks
    {
        public List<Rank> rank { get; set; }
    }

    /// <summary>
    /// One member's row inside a group scoreboard; every figure is text, and idUsuario_id ties the
    /// row to a user.
    /// </summary>
    public class ScoresFriends
    {
        public string rank { get; set; }
        public string name { get; set; }
        public string success { get; set; }
        public string fail { get; set; }
        public string points { get; set; }
        public string idUsuario_id { get; set; }
    }

    public class MyScoreGroup
    {
        public string room { get; set; }
        public string namePools { get; set; }
        public string prize { get; set; }
        public string nameCreate { get; set; }
        public string idUsuario_crear { get; set; }
        public string statusGroup { get; set; }
        /// <summary>
        /// Member rows nested inside the group's JSON object.
        /// </summary>
        public List<ScoresFriends> scoresFriends { get; set; }
    }

    public class MyScoresGroups
    {
        public List<MyScoreGroup> scoreGroup { get; set; }
    }

    public class ListScoreGroup
    {
        public string room { get; set; }
        public string namePools { get; set; }
        public string prize { get; set; }
        public string nameCreate { get; set; }
        public string statusGroup { get; set; }

    }
    public class ListScoresGroup
    {
        public List<ListScoreGroup> listScoreGroup { get; set; }
    }
}
