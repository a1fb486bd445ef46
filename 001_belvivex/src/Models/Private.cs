/*
 * Holds the state and JSON shapes behind private betting groups. Two static classes act as
 * process-wide scratchpads that pages fill while an invitation or a new group is being built. The
 * other classes mirror the service's replies for prizes, group lists, group detail with member
 * scores, round status, round matches and incoming invitations. The twenty fields jornada1 to
 * jornada20 recur with the same names in Group, Jornada, Solicitud and RequestGroup, so values can
 * be copied between them field by field. Static values outlive any one page, so a flow that starts
 * over has to reset them itself.
 */
using Rg.Plugins.Popup.Pages;
using System.Collections.Generic;
using System.Net.Http;
using Plugin.Connectivity;
using Acr.UserDialogs;
using Toasts.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using FFImageLoading.Forms;
using System.Runtime.CompilerServices;
using FFImageLoading.Work;
using Rg.Plugins.Popup.Services;

namespace belvivex.Models
{
    /// <summary>
    /// Shared draft of an outgoing invitation. It holds up to nine invitees, each with a name,
    /// email and status slot numbered 1 to 9, plus the pool name, prize and coins. Every field
    /// starts as an empty string or 0 and keeps its last value until something overwrites it.
    /// </summary>
    public static class InvitesSend
    {
        public static int coins = 0;
        public static int numPrize = 0;
        public static string namePools = "";
        public static string prize = "";
        public static string nameInvite1 = "";
        public static string emailInvite1 = "";
        public static int statusInvite1 = 0;
        public static string nameInvite2 = "";
        public static string emailInvite2 = "";
        public static int statusInvite2 = 0;
        public static string nameInvite3 = "";
        public static string emailInvite3 = "";
        public static int statusInvite3 = 0;
        public static string nameInvite4 = "";
        public static string emailInvite4 = "";
        public static int statusInvite4 = 0;
        public static string nameInvite5 = "";
        public static string emailInvite5 = "";
        public static int statusInvite5 = 0;
        public static string nameInvite6 = "";
        public static string emailInvite6 = "";
        public static int statusInvite6 = 0;
        public static string nameInvite7 = "";
        public static string emailInvite7 = "";
        public static int statusInvite7 = 0;
        public static string nameInvite8 = "";
        public static string emailInvite8 = "";
        public static int statusInvite8 = 0;
        public static string nameInvite9 = "";
        public static string emailInvite9 = "";
        public static int statusInvite9 = 0;
        /// <summary>
        /// Kept with the invitee slots; like them, it starts at 0 and is never cleared here.
        /// </summary>
        public static int numero = 0;
    }
    /// <summary>
    /// Shared draft of a group being created: coin figures, the name, the prize as two texts, and
    /// one int for each round from 1 to 20. All fields start at 0 or empty.
    /// </summary>
    public static class CreatePPr
    {
        public static int buyPPr = 0;
        public static int coinsPPr = 0;
        public static int totalCoinsPPr = 0;
        public static string namePPr = "";
        public static string prizePPr = "";
        public static string prizeSPPr = "";
        public static int jornada1PPr = 0;
        public static int jornada2PPr = 0;
        public static int jornada3PPr = 0;
        public static int jornada4PPr = 0;
        public static int jornada5PPr = 0;
        public static int jornada6PPr = 0;
        public static int jornada7PPr = 0;
        public static int jornada8PPr = 0;
        public static int jornada9PPr = 0;
        public static int jornada10PPr = 0;
        public static int jornada11PPr = 0;
        public static int jornada12PPr = 0;
        public static int jornada13PPr = 0;
        public static int jornada14PPr = 0;
        public static int jornada15PPr = 0;
        public static int jornada16PPr = 0;
        public static int jornada17PPr = 0;
        public static int jornada18PPr = 0;
        public static int jornada19PPr = 0;
        public static int jornada20PPr = 0;
    }
    /// <summary>
    /// One prize option: its number and its label.
    /// </summary>
    public class LoadPrizePrivate
    {
       
        public int numPrize { get; set; }
        public string Prize { get; set; }
    }
    /// <summary>
    /// Flat group summary. room is a string here but an int in Group, so the same JSON value can
    /// fill both types only if it is numeric.
    /// </summary>
    public class ListGroup
    {
       
        public string room { get; set; }
        public string namePools { get; set; }
        public string prize { get; set; }
        public string nameCreate { get; set; }
        public string statusGroup { get; set; }

    }
    /// <summary>
    /// Wrapper whose listGroup property must match the JSON key of the group array.
    /// </summary>
    public class ListGroups
    {
        public List<ListGroup> listGroup { get; set; }
    }
    /// <summary>
    /// A member's row in a group. statusGroup and idUsuario_id are ints here, unlike the string
    /// fields of ScoresFriends.
    /// </summary>
    public class GroupFriends 
    {
        public bool _isVisible;
        public string rank { get; set; }
        public string name { get; set; }
        public string success { get; set; }
        public string fail { get; set; }
        public string points { get; set; }
        public int statusGroup { get; set; }
        public int idUsuario_id { get; set; }

        /// <summary>
        /// When statusGroup is 1, the getter stores and returns true, so assigning false has no
        /// effect while the status stays 1. For any other status it returns the last assigned
        /// value, which is false by default.
        /// </summary>
        public bool isVisible
        {
            get
            {
                if (statusGroup == 1)
                {
                    _isVisible = true;
                }
                return _isVisible;
            }
            set
            {
                _isVisible = value;
            }
        }
    }
    /// <summary>
    /// Full group detail: the summary fields, the creator id, one int per round and the nested
    /// member rows.
    /// </summary>
    public class Group
    {
        public int room { get; set; }
        public string namePools { get; set; }
        public string prize { get; set; }
        public string nameCreate { get; set; }
        public int idUsuario_crear { get; set; }
        public int statusGroup { get; set; }
        public int jornada1 { get; set; }
        public int jornada2 { get; set; }
        public int jornada3 { get; set; }
        public int jornada4 { get; set; }
        public int jornada5 { get; set; }
        public int jornada6 { get; set; }
        public int jornada7 { get; set; }
        public int jornada8 { get; set; }
        public int jornada9 { get; set; }
        public int jornada10 { get; set; }
        public int jornada11 { get; set; }
        public int jornada12 { get; set; }
        public int jornada13 { get; set; }
        public int jornada14 { get; set; }
        public int jornada15 { get; set; }
        public int jornada16 { get; set; }
        public int jornada17 { get; set; }
        public int jornada18 { get; set; }
        public int jornada19 { get; set; }
        public int jornada20 { get; set; }
        public List<GroupFriends> groupFriends { get; set; }
    }
    public class Groups
    {
        public List<Group> group { get; set; }
    }
    /// <summary>
    /// Round values with the same twenty names as in Group; they are read through
    /// LoadJornadasStatus.
    /// </summary>
    public class Jornada
    {
        public int jornada1 { get; set; }
        public int jornada2 { get; set; }
        public int jornada3 { get; set; }
        public int jornada4 { get; set; }
        public int jornada5 { get; set; }
        public int jornada6 { get; set; }
        public int jornada7 { get; set; }
        public int jornada8 { get; set; }
        public int jornada9 { get; set; }
        public int jornada10 { get; set; }
        public int jornada11 { get; set; }
        public int jornada12 { get; set; }
        public int jornada13 { get; set; }
        public int jornada14 { get; set; }
        public int jornada15 { get; set; }
        public int jornada16 { get; set; }
        public int jornada17 { get; set; }
        public int jornada18 { get; set; }
        public int jornada19 { get; set; }
        public int jornada20 { get; set; }
    }
    public class LoadJornadasStatus
    {
        public List<Jornada> jornadas { get; set; }
    }
    /// <summary>
    /// Same fields and types as Partido, so a payload of matches can be read into either type.
    /// </summary>
    public class JornadaMatch
    {
        public int idPartido { get; set; }
        public string descripcionJornada { get; set; }
        public string Local { get; set; }
        public string LocalImagen { get; set; }
        public string Visitante { get; set; }
        public string VisitanteImagen { get; set; }
    }
    public class LoadJornadasMatches
    {
        public List<JornadaMatch> partidos { get; set; }
    }

    /// <summary>
    /// An incoming invitation: who created the group, its name, the prize text, coins, room, the
    /// invited user's id and one int per round.
    /// </summary>
    public class Solicitud
    {
        public int idInvitadoEU { get; set; }
        public int idUsuario_crear { get; set; }
        public string nameCreate { get; set; }
        public string namePools { get; set; }
        public string prize { get; set; }
        public int coins { get; set; }
        public int room { get; set; }
        public int idUsuario_invitado { get; set; }
        public int jornada1 { get; set; }
        public int jornada2 { get; set; }
        public int jornada3 { get; set; }
        public int jornada4 { get; set; }
        public int jornada5 { get; set; }
        public int jornada6 { get; set; }
        public int jornada7 { get; set; }
        public int jornada8 { get; set; }
        public int jornada9 { get; set; }
        public int jornada10 { get; set; }
        public int jornada11 { get; set; }
        public int jornada12 { get; set; }
        public int jornada13 { get; set; }
        public int jornada14 { get; set; }
        public int jornada15 { get; set; }
        public int jornada16 { get; set; }
        public int jornada17 { get; set; }
        public int jornada18 { get; set; }
        public int jornada19 { get; set; }
        public int jornada20 { get; set; }
    }
    public class LoadSolicitud
    {
        public List<Solicitud> solicitud { get; set; }
    }

    /// <summary>
    /// Pairs a round's display text with its number.
    /// </summary>
    public class GroupJornadas
    {
        public string jornada { get; set; }
        public int numberJornada { get; set; }
    }

    /// <summary>
    /// Like Solicitud, but the prize arrives both as the int prize and as the text prizeS, and the
    /// creator is idUsuario_id instead of idUsuario_crear. A JSON prize that is not numeric fails
    /// to convert into the int and raises an error during deserialization.
    /// </summary>
    public class RequestGroup
    {
        public int idInvitadoEU { get; set; }
        public int idUsuario_id { get; set; }
        public string nameCreate { get; set; }
        public string namePools { get; set; }
        public int prize { get; set; }
        public string prizeS { get; set; }
        public int coins { get; set; }
        public int room { get; set; }
        public int idUsuario_invitado { get; set; }
        public int jornada1 { get; set; }
        public int jornada2 { get; set; }
        public int jornada3 { get; set; }
        public int jornada4 { get; set; }
        public int jornada5 { get; set; }
        public int jornada6 { get; set; }
        public int jornada7 { get; set; }
        public int jornada8 { get; set; }
        public int jornada9 { get; set; }
        public int jornada10 { get; set; }
        public int jornada11 { get; set; }
        public int jornada12 { get; set; }
        public int jornada13 { get; set; }
        public int jornada14 { get; set; }
        public int jornada15 { get; set; }
        public int jornada16 { get; set; }
        public int jornada17 { get; set; }
        public int jornada18 { get; set; }
        public int jornada19 { get; set; }
        public int jornada20 { get; set; }
    }
    /// <summary>
    /// Wrapper whose request property must match the JSON key of the invitation array.
    /// </summary>
    public class RequestsGroup
    {
        public List<RequestGroup> request { get; set; }
    }
}
