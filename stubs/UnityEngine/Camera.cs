// Stand-in for UnityEngine.Camera: real projection maths between world, viewport and screen space; nothing is drawn.
using System.Linq;
using UnityEngine.Host;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float depth;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                return (Camera)Engine.AllObjects(typeof(Camera), false).FirstOrDefault(c => ((Camera)c).CompareTag("MainCamera"));
            }
        }

        public int pixelWidth
        {
            get { return (int)(rect.width * (targetTexture != null ? targetTexture.width : Screen.width)); }
        }

        public int pixelHeight
        {
            get { return (int)(rect.height * (targetTexture != null ? targetTexture.height : Screen.height)); }
        }

        /// <summary>
        /// Read-only here, and always pixelWidth over pixelHeight, or 1 when the height is 0;
        /// Unity's aspect can also be set, which overrides that ratio until ResetAspect is called.
        /// </summary>
        public float aspect
        {
            get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; }
        }

        private Vector2 HalfExtentsAt(float distance)
        {
            float halfHeight = orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(halfHeight * aspect, halfHeight);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtentsAt(local.z);
            if (half.x == 0f || half.y == 0f)
            {
                return new Vector3(0.5f, 0.5f, local.z);
            }
            return new Vector3(0.5f + 0.5f * local.x / half.x, 0.5f + 0.5f * local.y / half.y, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtentsAt(position.z);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return ViewportToScreen(v);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            float fullW = targetTexture != null ? targetTexture.width : Screen.width;
            float fullH = targetTexture != null ? targetTexture.height : Screen.height;
            return new Vector3((position.x - rect.x * fullW) / pixelWidth, (position.y - rect.y * fullH) / pixelHeight, position.z);
        }

        private Vector3 ViewportToScreen(Vector3 v)
        {
            float fullW = targetTexture != null ? targetTexture.width : Screen.width;
            float fullH = targetTexture != null ? targetTexture.height : Screen.height;
            return new Vector3(rect.x * fullW + v.x * pixelWidth, rect.y * fullH + v.y * pixelHeight, v.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 origin = orthographic ? near : transform.position;
            Vector3 direction = orthographic ? transform.forward : near - transform.position;
            return new Ray(orthographic ? origin : near, direction);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }

    }
}
