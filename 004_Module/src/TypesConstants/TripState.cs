/*
 * Three-character trip status codes. AccessRequestHistoryService treats UNDEFINED ("---")
 * specially: it deletes such rows once a defined status arrives, or during cleanup once they are
 * older than today.
 */
namespace Module.TypesConstants
{
    public class TripState
    {
        public const string UNDEFINED = "---";
        public const string MOVER_000_PIANIFICATO = "000";
        public const string MOVER_010_TRASPORTO_ACCETTATO = "010";
        public const string MOVER_020_AUTISTA_ACCETTATO = "020";
        public const string MOVER_030_CHIAMATA_AL_CARICO = "030";
        public const string MOVER_040_INIZIO_CARICO = "040";
        public const string MOVER_050_FINE_CARICO = "050";
        public const string MOVER_055_BOLLETTAZIONE = "055";
        public const string MOVER_060_USCITA_MAGAZZINO = "060";
        public const string MOVER_999_ANNULLATO = "999";
    }
}
