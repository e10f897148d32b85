/*
 * Declares an empty public class with no members or behavior.
 */
namespace TaldeTo
{
    public class Class1
    {
    }
}
