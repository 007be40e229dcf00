// Part of the Unity engine stand-in: the UnityEngine.UI controls the scripts use (state only).
using System;

namespace UnityEngine.UI
{
    /// <summary>A slider's value, clamped to its range.</summary>
    public class Slider : MonoBehaviour
    {
        private float m_Value;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, Math.Min(minValue, maxValue), Math.Max(minValue, maxValue)); }
        }
    }
}
