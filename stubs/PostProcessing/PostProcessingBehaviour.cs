// Stand-in for PostProcessing v1 (UnityEngine.PostProcessing): the profile's effect flags (data only).
namespace UnityEngine.PostProcessing
{
    public class PostProcessingModel
    {
        public bool enabled;
    }

    public class PostProcessingProfile
    {
        public PostProcessingModel motionBlur = new PostProcessingModel();
        public PostProcessingModel antialiasing = new PostProcessingModel();
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile = new PostProcessingProfile();
    }
}
