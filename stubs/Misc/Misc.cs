// Stand-in for Unity UI Extensions, LINQ to GameObject, Standard Assets' BlurOptimized and Google2u's row interfaces.
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    // Nothing is drawn, so the items are never recycled round the ends: they stay where the layout put them.
    public class UI_InfiniteScroll : MonoBehaviour
    {
        public void Init()
        {
        }
    }

    public class HorizontalScrollSnap : MonoBehaviour
    {
    }
}

namespace Unity.Linq
{
    // The game imports the namespace and calls none of its extensions.
    public static class GameObjectExtensions
    {
    }
}

namespace UnityStandardAssets.ImageEffects
{
    // An image effect on the main camera; only its enabled flag is used, nothing is drawn.
    public class BlurOptimized : MonoBehaviour
    {
    }
}

namespace Google2u
{
    public interface IGoogle2uRow
    {
    }

    public interface IGoogle2uDB
    {
    }
}
