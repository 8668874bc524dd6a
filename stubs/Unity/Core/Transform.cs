// Stand-in for the Unity engine: Transform and RectTransform (real hierarchy; world values computed from the parents).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;
        internal Transform() { }
        /// <summary>
        /// Only set by this transform's own setters here; unlike Unity, moving a parent leaves the
        /// children's flag unchanged.
        /// </summary>
        public bool hasChanged { get; set; }
        public Vector3 localPosition { get => lp; set { lp = value; hasChanged = true; } }
        public Quaternion localRotation { get => lr; set { lr = value; hasChanged = true; } }
        public Vector3 localScale { get => ls; set { ls = value; hasChanged = true; } }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 position { get => m_Parent ? m_Parent.TransformPoint(lp) : lp; set => localPosition = m_Parent ? m_Parent.InverseTransformPoint(value) : value; }
        public Quaternion rotation { get => m_Parent ? m_Parent.rotation * lr : lr; set => localRotation = m_Parent ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_Parent ? Vector3.Scale(m_Parent.lossyScale, ls) : ls;
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public void SetPositionAndRotation(Vector3 p, Quaternion r) { rotation = r; position = p; }
        public void SetLocalPositionAndRotation(Vector3 p, Quaternion r) { localRotation = r; localPosition = p; }
        public void GetPositionAndRotation(out Vector3 p, out Quaternion r) { p = position; r = rotation; }

        static Vector3 Div(Vector3 v, Vector3 s) => new Vector3(s.x != 0 ? v.x / s.x : 0, s.y != 0 ? v.y / s.y : 0, s.z != 0 ? v.z / s.z : 0);
        public Vector3 TransformPoint(Vector3 p) { var r = lp + lr * Vector3.Scale(ls, p); return m_Parent ? m_Parent.TransformPoint(r) : r; }
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p) { var q = m_Parent ? m_Parent.InverseTransformPoint(p) : p; return Div(Quaternion.Inverse(lr) * (q - lp), ls); }
        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 TransformDirection(float x, float y, float z) => TransformDirection(new Vector3(x, y, z));
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public Vector3 InverseTransformDirection(float x, float y, float z) => InverseTransformDirection(new Vector3(x, y, z));
        public Vector3 TransformVector(Vector3 v) { var r = lr * Vector3.Scale(ls, v); return m_Parent ? m_Parent.TransformVector(r) : r; }
        public Vector3 InverseTransformVector(Vector3 v) { var q = m_Parent ? m_Parent.InverseTransformVector(v) : v; return Div(Quaternion.Inverse(lr) * q, ls); }

        public void Translate(Vector3 t) => Translate(t, Space.Self);
        public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.World ? t : TransformDirection(t);
        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => Translate(new Vector3(x, y, z), relativeTo);
        public void Translate(Vector3 t, Transform relativeTo) => position += relativeTo ? relativeTo.TransformDirection(t) : t;
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = lr * q; else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) => Rotate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self) localRotation = lr * Quaternion.AngleAxis(angle, axis); else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            // A transform can't become a child of itself or of its own children.
            if (ReferenceEquals(p, m_Parent) || p != null && p.IsChildOf(this)) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            var scene = p == null && m_Parent && gameObject != null ? gameObject.scene : default;
            m_Parent?.m_Children.Remove(this);
            m_Parent = p;
            p?.m_Children.Add(this);
            if (scene.name != null) SceneManagement.SceneManager.Keep(gameObject, scene);
            if (worldPositionStays) { rotation = wr; position = wp; localScale = m_Parent ? Div(ws, m_Parent.lossyScale) : ws; }
            hasChanged = true;
            if (gameObject != null) Engine.Refresh(gameObject);
        }
        internal void SetParentQuiet(Transform p) { m_Parent?.m_Children.Remove(this); m_Parent = p; p?.m_Children.Add(this); }
        public Transform root { get { var t = this; while (t.m_Parent) t = t.m_Parent; return t; } }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        /// <summary>
        /// A root always reports 0 here, while Unity gives its order among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() => m_Parent ? m_Parent.m_Children.IndexOf(this) : 0;
        public void SetSiblingIndex(int index)
        {
            // Does nothing for a root here, unlike Unity, which reorders root objects in the
            // scene.
            if (!m_Parent) return;
            var list = m_Parent.m_Children; list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void DetachChildren() { foreach (var c in m_Children.ToArray()) c.SetParent(null); }
        public bool IsChildOf(Transform p) { for (var t = this; t; t = t.m_Parent) if (t == p) return true; return false; }
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                if (part == "..") { t = t.m_Parent; if (!t) return null; continue; }
                t = t.m_Children.Find(c => c && c.name == part);
                if (!t) return null;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public enum Edge { Left, Right, Top, Bottom }
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100, 100), pivot = new Vector2(0.5f, 0.5f);
        Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
        Vector2 AnchorRef { get { var r = ParentRect; return r.position + Vector2.Scale(r.size, anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot)); } }
        public Vector2 anchoredPosition { get => (Vector2)localPosition - AnchorRef; set { var r = AnchorRef; localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z); } }
        public Vector3 anchoredPosition3D { get { var a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); } set { anchoredPosition = value; localPosition = new Vector3(localPosition.x, localPosition.y, value.z); } }
        public Rect rect { get { var s = sizeDelta + Vector2.Scale(ParentRect.size, anchorMax - anchorMin); return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); } }
        public Vector2 offsetMin { get => anchoredPosition - Vector2.Scale(sizeDelta, pivot); set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); } }
        public Vector2 offsetMax { get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); } }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var p = ParentRect.size; var s = sizeDelta; int i = (int)axis;
            s[i] = size - p[i] * (anchorMax[i] - anchorMin[i]); sizeDelta = s;
        }
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int i = edge == Edge.Left || edge == Edge.Right ? 0 : 1; bool end = edge == Edge.Right || edge == Edge.Top;
            var a = anchorMin; a[i] = end ? 1 : 0; anchorMin = a; a = anchorMax; a[i] = end ? 1 : 0; anchorMax = a;
            var s = sizeDelta; s[i] = size; sizeDelta = s;
            var ap = anchoredPosition; ap[i] = end ? -inset - size * (1 - pivot[i]) : inset + size * pivot[i]; anchoredPosition = ap;
        }
        public void GetLocalCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax); corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
        }
        public void GetWorldCorners(Vector3[] corners) { GetLocalCorners(corners); for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]); }
        public void ForceUpdateRectTransforms() { }
    }

    public static class RectTransformUtility
    {
        // Without a camera the screen is the rect's world plane (an overlay canvas); with one, the ray meets the rect's plane.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = default;
            Vector3 world = screenPoint;
            if (cam != null)
            {
                var ray = cam.ScreenPointToRay(screenPoint);
                if (!new Plane(rect.rotation * Vector3.back, rect.position).Raycast(ray, out var d)) return false;
                world = ray.GetPoint(d);
            }
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }

    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }
        public static Rect zero => new Rect(0, 0, 0, 0);
        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) => new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
        public Vector2 position { get => new Vector2(x, y); set { x = value.x; y = value.y; } }
        public Vector2 size { get => new Vector2(width, height); set { width = value.x; height = value.y; } }
        public Vector2 center { get => new Vector2(x + width / 2f, y + height / 2f); set { x = value.x - width / 2f; y = value.y - height / 2f; } }
        public Vector2 min { get => new Vector2(xMin, yMin); set { xMin = value.x; yMin = value.y; } }
        public Vector2 max { get => new Vector2(xMax, yMax); set { xMax = value.x; yMax = value.y; } }
        public float xMin { get => Mathf.Min(x, x + width); set { float m = xMax; x = value; width = m - x; } }
        public float yMin { get => Mathf.Min(y, y + height); set { float m = yMax; y = value; height = m - y; } }
        public float xMax { get => Mathf.Max(x, x + width); set => width = value - x; }
        public float yMax { get => Mathf.Max(y, y + height); set => height = value - y; }
        public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
        public bool Contains(Vector3 p) => Contains((Vector2)p);
        public bool Overlaps(Rect o) => o.xMax > xMin && o.xMin < xMax && o.yMax > yMin && o.yMin < yMax;
        public static Vector2 NormalizedToPoint(Rect r, Vector2 n) => new Vector2(Mathf.Lerp(r.x, r.xMax, n.x), Mathf.Lerp(r.y, r.yMax, n.y));
        public static Vector2 PointToNormalized(Rect r, Vector2 p) => new Vector2(Mathf.InverseLerp(r.x, r.xMax, p.x), Mathf.InverseLerp(r.y, r.yMax, p.y));
        public static bool operator ==(Rect a, Rect b) => a.Equals(b);
        public static bool operator !=(Rect a, Rect b) => !a.Equals(b);
        public bool Equals(Rect o) => x == o.x && y == o.y && width == o.width && height == o.height;
        public override bool Equals(object o) => o is Rect r && Equals(r);
        public override int GetHashCode() => HashCode.Combine(x, y, width, height);
        public override string ToString() => $"(x:{Mathf.F(x)}, y:{Mathf.F(y)}, width:{Mathf.F(width)}, height:{Mathf.F(height)})";
    }
}
