/*
 * Declares an empty public class whose constructor does nothing.
 */
namespace ZaltaRen.AL
{
    public class GeneralClass
    {
        public GeneralClass()
        {

        }
    }
}
