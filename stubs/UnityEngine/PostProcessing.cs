// Stand-in for the post-processing stack the scripts import (UnityEngine.PostProcessing): a profile
// whose effects are only flags and settings, and the behaviour that holds a camera's profile. Also
// the UnityEngine.Rendering namespace, which Options imports and uses nothing from.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingModel
    {
        public bool enabled;
    }

    public class BloomModel : PostProcessingModel
    {
    }

    public class ScreenSpaceReflectionModel : PostProcessingModel
    {
    }

    public class DepthOfFieldModel : PostProcessingModel
    {
        public struct Settings
        {
            public float focusDistance;
            public float aperture;
        }

        public Settings settings;
    }

    public class PostProcessingProfile : ScriptableObject
    {
        public BloomModel bloom = new BloomModel();
        public DepthOfFieldModel depthOfField = new DepthOfFieldModel();
        public ScreenSpaceReflectionModel screenSpaceReflection = new ScreenSpaceReflectionModel();
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>Only here so the namespace Options imports exists.</summary>
    internal static class RenderingNamespace
    {
    }
}
