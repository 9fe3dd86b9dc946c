/*
 * Declares an empty class whose constructor does nothing and which holds no state.
 */
namespace ComponentResources
{
    public class ComponentResourcesManager
    {
        public ComponentResourcesManager()
        {
        }
    }
}
