/*
 * Holds a static, parameterless method in a non-static class under the windows namespace.
 */
namespace ui.q.lego.windows
{
    public class Misc
    {
        public static void ShowJournal()
        { 
        }
    }
}
