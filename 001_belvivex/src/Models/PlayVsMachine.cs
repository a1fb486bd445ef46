/*
 * Holds two public static integer fields that are shared by the whole process and are zero until
 * assigned.
 */
namespace belvivex.Models
{
    public static class PlayVsMachine    {


        public static int existPM;
        public static int HHavePM;

    }
}
