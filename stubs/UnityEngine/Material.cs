// Stand-in for Unity's UnityEngine.Material: keeps the shader properties set on it so they can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A material: named float and colour properties, kept as set. Every property is taken to exist
    /// in its shader; an unset one reads 0 (a colour: white for "_Color", else clear).
    /// </summary>
    public class Material : Object
    {
        private Dictionary<string, float> _floats = new Dictionary<string, float>();
        private Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            _floats = new Dictionary<string, float>(source._floats);
            _colors = new Dictionary<string, Color>(source._colors);
        }

        private Material() : this((Shader)null)
        {
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public bool HasProperty(string name)
        {
            return true;
        }

        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return _floats.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetColor(string name, Color value)
        {
            _colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color value;
            if (_colors.TryGetValue(name, out value))
            {
                return value;
            }
            return name == "_Color" ? Color.white : Color.clear;
        }

        internal override Object CloneAsset()
        {
            Material copy = (Material)base.CloneAsset();
            copy._floats = new Dictionary<string, float>(_floats);
            copy._colors = new Dictionary<string, Color>(_colors);
            return copy;
        }
    }
}
