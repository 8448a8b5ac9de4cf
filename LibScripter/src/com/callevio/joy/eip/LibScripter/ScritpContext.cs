/*
 * Declares an empty public class in the LibScripter namespace, with no members or state.
 */
namespace com.callevio.joy.eip.LibScripter
{
    public class ScritpContext
    {
    }
}
