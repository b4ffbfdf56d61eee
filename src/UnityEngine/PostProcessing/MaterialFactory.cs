/*
 * Creates one material per shader name on first request and reuses it afterwards. Dispose destroys
 * all cached materials. Because each material is flagged DontSave, it is not saved with the scene,
 * and destroying it is left to Dispose.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.PostProcessing
{
    // Simple utility class for managing temporary shader objects
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        /// <summary>
        /// A missing shader throws an ArgumentException and nothing is cached. The name uses the
        /// part after the last slash, so "A/B/Bloom" becomes "PostFX - Bloom". A name with no slash
        /// gives index -1 + 1 = 0, keeping the whole string.
        /// </summary>
        public Material Get(string shaderName)
        {
            Material material;
            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);

                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                material = new Material(shader);
                material.name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1));
                material.hideFlags = HideFlags.DontSave;
                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        /// <summary>
        /// Destroys each material through GraphicsUtils.Destroy and empties the cache, so a later
        /// Get builds a fresh material.
        /// </summary>
        public void Dispose()
        {
            var enumerator = m_Materials.GetEnumerator();

            while (enumerator.MoveNext())
            {
                var material = enumerator.Current.Value;
                GraphicsUtils.Destroy(material);
            }

            m_Materials.Clear();
        }
    }
}
