/*
 * Shapes of the notification detail payloads, with one class for each kind of notice: a purchase,
 * a public or group pool invitation, and removal from a room. InformationNotification bundles each
 * detail with a companion object that holds a single string field named for that kind's
 * visibility. All six members are optional in the JSON and stay null when their key is absent.
 * Amounts and counts are carried as strings; only idNotification is an int.
 */
namespace belvivex.Models
{
    public class InformationRemoveRoomVisible
    {
        public string removeRoomVisible { get; set; }
    }

    /// <summary>
    /// Room-removal notice, carrying the removed user's id, modo, the pool and admin names, a note
    /// and the recoverKinis string.
    /// </summary>
    public class InformationRemoveRoom
    {
        public int idNotification { get; set; }
        public string idUserRemoveRoom { get; set; }
        public string modo { get; set; }
        public string namePools { get; set; }
        public string nameAdmin { get; set; }
        public string note { get; set; }
        public string recoverKinis { get; set; }
    }

    public class InformationPurchaseVisible
    {
        public string purchaseVisible { get; set; }
    }

    public class InformationPurchase
    {
        public int idNotification { get; set; }
        public string idPurchase { get; set; }
        public string buyCoins { get; set; }
        public string coinsNow { get; set; }
        public string coinsActual { get; set; }
    }

    public class InformationPublicAndGroupVisible
    {
        public string publicAndGroupVisible { get; set; }
    }

    /// <summary>
    /// Pool invitation: idNotification ties it to its notice, and it carries idInvitadoEU, the pool
    /// name, the prizeS and coins values, the creator's name and twenty jornada fields.
    /// </summary>
    public class InformationPublicAndGroup
    {
        public int idNotification { get; set; }
        public string idInvitadoEU { get; set; }
        public string namePools { get; set; }
        public string prizeS { get; set; }
        public string coins { get; set; }
        public string nameCreate { get; set; }
        /// <summary>
        /// These are fixed slots, jornada1 to jornada20; by default the deserializer ignores any
        /// JSON keys beyond jornada20.
        /// </summary>
        public string jornada1 { get; set; }
        public string jornada2 { get; set; }
        public string jornada3 { get; set; }
        public string jornada4 { get; set; }
        public string jornada5 { get; set; }
        public string jornada6 { get; set; }
        public string jornada7 { get; set; }
        public string jornada8 { get; set; }
        public string jornada9 { get; set; }
        public string jornada10 { get; set; }
        public string jornada11 { get; set; }
        public string jornada12 { get; set; }
        public string jornada13 { get; set; }
        public string jornada14 { get; set; }
        public string jornada15 { get; set; }
        public string jornada16 { get; set; }
        public string jornada17 { get; set; }
        public string jornada18 { get; set; }
        public string jornada19 { get; set; }
        public string jornada20 { get; set; }
    }

    /// <summary>
    /// Each member is filled from the JSON key of the same name; by default Newtonsoft matches
    /// names without regard to case.
    /// </summary>
    public class InformationNotification
    {
        public InformationPurchase informationPurchase { get; set; }
        public InformationPurchaseVisible informationPurchaseVisible { get; set; }
        public InformationPublicAndGroup informationPublicAndGroup { get; set; }
        public InformationPublicAndGroupVisible informationPublicAndGroupVisible { get; set; }
        public InformationRemoveRoom informationRemoveRoom { get; set; }
        public InformationRemoveRoomVisible informationRemoveRoomVisible { get; set; }
    }
}
