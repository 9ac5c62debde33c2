// Stand-in for Unity's Camera: view settings and plain projection math; nothing is rendered.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var o in Object.FindObjectsOfType(typeof(Camera)))
                {
                    var c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);
        /// <summary>
        /// The aspect is always that of the whole screen, whereas Unity uses the camera's own pixel
        /// rect.
        /// </summary>
        float aspect { get { return (float)Screen.width / Screen.height; } }

        // Half the view height at a distance in front of the camera.
        float HalfHeight(float dist) { return orthographic ? orthographicSize : dist * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = transform.InverseTransformPoint(p);
            float h = HalfHeight(l.z);
            if (h == 0f) return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, l.z);
            return new Vector3((0.5f + l.x / (h * aspect) * 0.5f) * Screen.width, (0.5f + l.y / h * 0.5f) * Screen.height, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight(v.z);
            return transform.TransformPoint(new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z));
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
    }
}
