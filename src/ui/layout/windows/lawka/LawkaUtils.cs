/*
 * Empty class whose only member is a parameterless constructor that does nothing.
 */
namespace ui.layout.windows.lawka
{
    public class LawkaUtils
    {
        public LawkaUtils()
        {
        }
    }
}
