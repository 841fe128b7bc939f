// Stand-in for Unity's Standard Assets as the game uses them: the third-person character's flags,
// the follow camera, and the image-effect base with its distortion helper.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>onChair and onDefib are the game's own flags on the character.</summary>
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public bool onChair;
        public bool onDefib;
    }
}

namespace UnityStandardAssets.Cameras
{
    /// <summary>Follows its target's position.</summary>
    public class AutoCam : MonoBehaviour
    {
        [SerializeField] Transform m_Target;
        [SerializeField] float m_MoveSpeed = 3;

        public Transform Target => m_Target;
        public bool FollowVelocity { get; private set; }
        public void SetTarget(Transform newTransform) => m_Target = newTransform;
        public void EnableFollowVelocity(bool enable) => FollowVelocity = enable;

        void LateUpdate()
        {
            if (m_Target) transform.position = Vector3.Lerp(transform.position, m_Target.position, m_MoveSpeed * Time.deltaTime);
        }
    }
}

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour { }
}

namespace UnityStandardAssets.ImageEffects
{
    [RequireComponent(typeof(Camera))]
    public class ImageEffectBase : MonoBehaviour
    {
        public Shader shader;
        Material m_Material;

        /// <summary>Made from the shader on first use.</summary>
        protected Material material => m_Material ??= new Material(shader) { hideFlags = HideFlags.DontSave };
    }

    public static class ImageEffects
    {
        /// <summary>Hands the distortion its angle (radians), center and radius, then draws source into destination.</summary>
        public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
        {
            material.SetFloat("_Angle", angle * Mathf.Deg2Rad);
            material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
            Graphics.Blit(source, destination, material);
        }
    }
}
