/*
 * Declares an empty public class with no members.
 */
namespace RaltaLia.Instruments.SellaRex
{
    public class NAMESPACE
    {
    }
}
