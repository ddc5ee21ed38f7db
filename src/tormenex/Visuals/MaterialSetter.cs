/*
 * Copies shader property values from the materials in an incoming event onto the renderer's shared
 * materials, either at once or as DOTween tweens. For each event material at index i it takes
 * shared material i, looks up a ShaderMapping by that shared material's shader name, and copies
 * every mapped color, float and int property. Any Clone whose source has the same name as the
 * event material gets the same copy, through its own mapping, onto each of its targets. The
 * MeshRenderer is cached in Awake after base setup, and handling an event reads it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace tormenex.Visuals
{
    [RequireComponent(typeof(MeshRenderer))]
    public class MaterialSetter : VisualSetter<MaterialSetterEvent>
    {
        /// <summary>
        /// Mirrors changes aimed at a named source material onto extra target materials, using
        /// cloneMapping instead of the mapping found by shader name.
        /// </summary>
        [System.Serializable]
        public class Clone
        {
            public Material source;
            public ShaderMapping cloneMapping;
            public List<Material> targets = new List<Material>();
        }

        /// <summary>
        /// Its sharedMaterials array is indexed in step with the event's materials list.
        /// </summary>
        MeshRenderer meshRenderer;
        /// <summary>
        /// Checked for every event material; an empty list means no mirroring.
        /// </summary>
        public List<Clone> clones = new List<Clone>();
        /// <summary>
        /// Asset whose shaderMappings dictionary is keyed by shader name, queried once per event
        /// material.
        /// </summary>
        public ShaderMappingContainer shaderMappingContainer;

        protected override void Awake()
        {
            base.Awake();
            this.meshRenderer = this.GetComponent<MeshRenderer>();
        }
       
        /// <summary>
        /// Event material i pairs with shared material i, so the event list must not be longer than
        /// the renderer's material array, or the index lookup throws. Example: a renderer with
        /// shaders A and B and two event materials uses A's mapping for the first and B's for the
        /// second.
        /// </summary>
        protected override void OnVisualSetterEvent(MaterialSetterEvent materialSetterEvent)
        {
            for (int i = 0; i<materialSetterEvent.materials.Count; i++)
            {
                string detectedShaderName = this.meshRenderer.sharedMaterials[i].shader.name;
                ShaderMapping shaderMapping = null;
                // TryGetValue leaves shaderMapping null when the shader name has no entry, so
                // every shader in use needs a mapping before ApplyShaderMapping reads its lists.
                this.shaderMappingContainer.shaderMappings.TryGetValue(detectedShaderName, out shaderMapping);

                this.ApplyShaderMapping(
                    shaderMapping, 
                    materialSetterEvent.materials[i], 
                    this.meshRenderer.sharedMaterials[i],
                    materialSetterEvent.immediately,
                    materialSetterEvent.easeType,
                    materialSetterEvent.tweenDuration    
                    );

                //clones
                for(int j = 0; j<clones.Count; j++)
                {
                    // Matching is by name, not reference, so any event material sharing the
                    // source's name triggers this clone.
                    if(materialSetterEvent.materials[i].name.Equals(clones[j].source.name))
                    {
                        for (int t = 0; t < clones[j].targets.Count; t++)
                        {
                            this.ApplyShaderMapping(
                                clones[j].cloneMapping,
                                materialSetterEvent.materials[i],
                                clones[j].targets[t],
                                materialSetterEvent.immediately,
                                materialSetterEvent.easeType,
                                materialSetterEvent.tweenDuration
                                );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each mapped property name is read from source and written under the same name to target.
        /// Colors and floats are set at once or tweened over tweenDuration with easeType; ints are
        /// always set at once.
        /// </summary>
        private void ApplyShaderMapping(ShaderMapping shaderMapping, Material source, Material target, bool immediately, DG.Tweening.Ease easeType, float tweenDuration)
        {
            //colors
            for (int j = 0; j < shaderMapping.colorMappings.Count; j++)
            {
                if (immediately)
                {
                    target.SetColor(
                        shaderMapping.colorMappings[j].materialProperty,
                        source.GetColor(shaderMapping.colorMappings[j].materialProperty)
                    );
                }
                else
                {
                    // DOColor returns immediately; the tween runs from target's current color to
                    // the source value over tweenDuration seconds.
                    target.
                        DOColor(
                            source.GetColor(shaderMapping.colorMappings[j].materialProperty),
                            shaderMapping.colorMappings[j].materialProperty,
                            tweenDuration).
                        SetEase(easeType);
                }
            }
            //floats
            for (int j = 0; j < shaderMapping.floatMappings.Count; j++)
            {
                if (immediately)
                {
                    target.SetFloat(
                        shaderMapping.floatMappings[j].materialProperty,
                        source.GetFloat(shaderMapping.floatMappings[j].materialProperty)
                    );
                }
                else
                {
                    target.
                        DOFloat(
                            source.GetFloat(shaderMapping.floatMappings[j].materialProperty),
                            shaderMapping.floatMappings[j].materialProperty,
                            tweenDuration).
                        SetEase(easeType);
                }
            }
            //ints
            for (int j = 0; j < shaderMapping.intMappings.Count; j++)
            {
                // No tween branch exists for ints, so immediately has no effect on them.
                target.SetInt(
                    shaderMapping.intMappings[j].materialProperty,
                    source.GetInt(shaderMapping.intMappings[j].materialProperty)
                );
            }
        }
        
        /// <summary>
        /// The loop keeps overwriting foundMaterial, so the last shared material with a matching
        /// name wins; with no match it stays null.
        /// </summary>
        Material GetSharedMaterialWithName(string name)
        {
            Material foundMaterial = null;
            for(int i = 0; i<this.meshRenderer.sharedMaterials.Length; i++)
            {
                if(this.meshRenderer.sharedMaterials[i].name.Equals(name))
                {
                    foundMaterial = this.meshRenderer.sharedMaterials[i];
                }
            }
            Debug.Log(foundMaterial.name);
            return foundMaterial;
        }
    }
}
