/*
 * Stand-in for Unity's UI: Text, Image, Slider, InputField, Toggle, EventSystem and the mesh
 * effect hook (BaseMeshEffect, VertexHelper, UIVertex). Nothing is drawn; they hold their state.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => enabled && !destroyed;
    }

    /// <summary>While disabled, taps reach no button.</summary>
    public class EventSystem : UIBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public Text() { color = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f); }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class InputField : UIBehaviour
    {
        public string text = string.Empty;
    }

    public class Toggle : UIBehaviour
    {
        public bool isOn;
    }

    public class Slider : UIBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }

        float sliderValue;
        /// <summary>
        /// Changing minValue or maxValue leaves value unclamped here, unlike Unity, whose bound
        /// setters re-clamp value and can fire onValueChanged.
        /// </summary>
        public float minValue;
        public float maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>Clamped to minValue..maxValue; a change fires onValueChanged.</summary>
        public float value
        {
            get => sliderValue;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == sliderValue) return;
                sliderValue = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>A UI mesh as a stream of vertices, three a triangle.</summary>
    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();

        public VertexHelper(List<UIVertex> stream) { vertices.AddRange(stream); }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(vertices);
        }

        public void Clear() => vertices.Clear();
        public void AddUIVertexTriangleStream(List<UIVertex> verts) => vertices.AddRange(verts);
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
