// Stand-in for the Spine runtime's JSON skeleton reader (SkeletonJson): turns the JSON skeleton
// format (bones, slots, skins with region and mesh attachments, events and animations) into
// SkeletonData, scaling lengths by Scale and finding each attachment's image in the atlases.
// An animation lasts until its last key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace Spine
{
    public class SkeletonJson
    {
        readonly Atlas[] atlases;

        public float Scale { get; set; } = 1f;

        public SkeletonJson(params Atlas[] atlasArray)
        {
            atlases = atlasArray ?? new Atlas[0];
        }

        /// <summary>Reads the skeleton; onlyAnimation, when given, keeps that animation alone.</summary>
        public SkeletonData ReadSkeletonData(string json, string name, string onlyAnimation = null)
        {
            // Takes the JSON text itself and has an onlyAnimation filter, neither of which Spine's
            // SkeletonJson offers; Spine reads through a TextReader or a file path.
            SkeletonData data = new SkeletonData { Name = name };
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }))
            {
                JsonElement root = doc.RootElement;
                JsonElement e;
                if (root.TryGetProperty("skeleton", out e))
                {
                    data.Width = Float(e, "width", 0f);
                    data.Height = Float(e, "height", 0f);
                }
                if (root.TryGetProperty("bones", out e))
                {
                    foreach (JsonElement b in e.EnumerateArray())
                    {
                        string parentName = Str(b, "parent", null);
                        // A parent name that matches no bone read so far makes this a root bone,
                        // whereas Spine's reader throws for an unknown parent.
                        BoneData parent = parentName == null ? null : data.FindBone(parentName);
                        BoneData bone = new BoneData(data.Bones.Count, Str(b, "name", ""), parent);
                        bone.Length = Float(b, "length", 0f) * Scale;
                        bone.X = Float(b, "x", 0f) * Scale;
                        bone.Y = Float(b, "y", 0f) * Scale;
                        bone.Rotation = Float(b, "rotation", 0f);
                        bone.ScaleX = Float(b, "scaleX", 1f);
                        bone.ScaleY = Float(b, "scaleY", 1f);
                        data.Bones.Add(bone);
                    }
                }
                if (root.TryGetProperty("slots", out e))
                {
                    foreach (JsonElement s in e.EnumerateArray())
                    {
                        BoneData bone = data.FindBone(Str(s, "bone", ""));
                        // A slot whose bone is unknown is dropped, so the indexes of the slots
                        // after it shift down by one, whereas Spine's reader throws instead.
                        if (bone == null) continue;
                        SlotData slot = new SlotData(data.Slots.Count, Str(s, "name", ""), bone);
                        ReadColor(Str(s, "color", null), out slot.R, out slot.G, out slot.B, out slot.A);
                        slot.AttachmentName = Str(s, "attachment", null);
                        switch (Str(s, "blend", "normal"))
                        {
                            case "additive": slot.BlendMode = BlendMode.Additive; break;
                            case "multiply": slot.BlendMode = BlendMode.Multiply; break;
                            case "screen": slot.BlendMode = BlendMode.Screen; break;
                        }
                        data.Slots.Add(slot);
                    }
                }
                ReadNames(root, "ik", data.IkConstraintNames);
                ReadNames(root, "transform", data.TransformConstraintNames);
                ReadNames(root, "path", data.PathConstraintNames);
                if (root.TryGetProperty("skins", out e))
                {
                    if (e.ValueKind == JsonValueKind.Array)
                    {
                        foreach (JsonElement s in e.EnumerateArray())
                        {
                            JsonElement atts;
                            AddSkin(data, Str(s, "name", "default"), s.TryGetProperty("attachments", out atts) ? atts : default(JsonElement));
                        }
                    }
                    else if (e.ValueKind == JsonValueKind.Object)
                    {
                        foreach (JsonProperty s in e.EnumerateObject()) AddSkin(data, s.Name, s.Value);
                    }
                }
                if (root.TryGetProperty("events", out e) && e.ValueKind == JsonValueKind.Object)
                {
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        EventData ed = new EventData(p.Name);
                        ed.Int = (int)Float(p.Value, "int", 0f);
                        ed.Float = Float(p.Value, "float", 0f);
                        ed.String = Str(p.Value, "string", "");
                        ed.AudioPath = Str(p.Value, "audio", null);
                        ed.Volume = Float(p.Value, "volume", 1f);
                        ed.Balance = Float(p.Value, "balance", 0f);
                        data.Events.Add(ed);
                    }
                }
                if (root.TryGetProperty("animations", out e) && e.ValueKind == JsonValueKind.Object)
                {
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        if (onlyAnimation != null && p.Name != onlyAnimation) continue;
                        data.Animations.Add(ReadAnimation(data, p.Name, p.Value));
                    }
                }
            }
            return data;
        }

        void AddSkin(SkeletonData data, string skinName, JsonElement attachments)
        {
            Skin skin = new Skin(skinName);
            if (attachments.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty slotEntry in attachments.EnumerateObject())
                {
                    SlotData slot = data.FindSlot(slotEntry.Name);
                    if (slot == null || slotEntry.Value.ValueKind != JsonValueKind.Object) continue;
                    foreach (JsonProperty att in slotEntry.Value.EnumerateObject())
                    {
                        Attachment a = ReadAttachment(att.Value, Str(att.Value, "name", att.Name));
                        if (a != null) skin.SetAttachment(slot.Index, att.Name, a);
                    }
                }
            }
            data.Skins.Add(skin);
            if (skinName == "default") data.DefaultSkin = skin;
        }

        Attachment ReadAttachment(JsonElement map, string name)
        {
            string type = Str(map, "type", "region");
            string path = Str(map, "path", name);
            string color = Str(map, "color", null);
            if (type == "region")
            {
                RegionAttachment region = new RegionAttachment(name);
                region.Path = path;
                region.X = Float(map, "x", 0f) * Scale;
                region.Y = Float(map, "y", 0f) * Scale;
                region.ScaleX = Float(map, "scaleX", 1f);
                region.ScaleY = Float(map, "scaleY", 1f);
                region.Rotation = Float(map, "rotation", 0f);
                region.Width = Float(map, "width", 32f) * Scale;
                region.Height = Float(map, "height", 32f) * Scale;
                ReadColor(color, out region.R, out region.G, out region.B, out region.A);
                // A path missing from every atlas leaves Region null and the default full-texture
                // UVs, whereas Spine's atlas attachment loader throws for a missing region. The
                // same holds for meshes below.
                region.Region = FindRegion(path);
                region.UpdateRegion();
                return region;
            }
            // A linked mesh is read like an ordinary mesh, from its own keys, with no parent and
            // no shared geometry. Spine's reader links it to its parent mesh by name and skin.
            if (type == "mesh" || type == "linkedmesh")
            {
                MeshAttachment mesh = new MeshAttachment(name);
                mesh.Path = path;
                ReadColor(color, out mesh.R, out mesh.G, out mesh.B, out mesh.A);
                mesh.RegionUVs = Floats(map, "uvs", 1f);
                float[] vertices = Floats(map, "vertices", 1f);
                // Weighted meshes are flattened to their bind pose, so only the slot's bone moves
                // them. Spine keeps the bone indices and weights and deforms the mesh by them.
                mesh.Vertices = vertices.Length == mesh.RegionUVs.Length ? Scaled(vertices) : Unweight(vertices, mesh.RegionUVs.Length / 2);
                float[] triangles = Floats(map, "triangles", 1f);
                mesh.Triangles = new int[triangles.Length];
                for (int i = 0; i < triangles.Length; i++) mesh.Triangles[i] = (int)triangles[i];
                mesh.HullLength = (int)Float(map, "hull", 0f) * 2;
                mesh.Region = FindRegion(path);
                mesh.UpdateRegion();
                return mesh;
            }
            // Other attachment types, such as bounding boxes, paths, points and clipping, give
            // null and are left out of the skin, whereas Spine's reader builds them.
            return null;
        }

        float[] Scaled(float[] v)
        {
            for (int i = 0; i < v.Length; i++) v[i] *= Scale;
            return v;
        }

        /// <summary>Weighted vertices (bone count, then bone, x, y, weight per bone) as their weighted bind positions.</summary>
        float[] Unweight(float[] v, int vertexCount)
        {
            float[] result = new float[vertexCount * 2];
            int i = 0;
            for (int n = 0; n < vertexCount && i < v.Length; n++)
            {
                int bones = (int)v[i++];
                float x = 0f, y = 0f;
                for (int b = 0; b < bones && i + 3 < v.Length; b++, i += 4)
                {
                    x += v[i + 1] * v[i + 3];
                    y += v[i + 2] * v[i + 3];
                }
                result[n * 2] = x * Scale;
                result[n * 2 + 1] = y * Scale;
            }
            return result;
        }

        AtlasRegion FindRegion(string path)
        {
            foreach (Atlas atlas in atlases)
            {
                if (atlas == null) continue;
                AtlasRegion r = atlas.FindRegion(path);
                if (r != null) return r;
            }
            return null;
        }

        Animation ReadAnimation(SkeletonData data, string name, JsonElement map)
        {
            Animation animation = new Animation(name, MaxTime(map));
            JsonElement e;
            if (map.TryGetProperty("bones", out e) && e.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty boneEntry in e.EnumerateObject())
                {
                    BoneData bone = data.FindBone(boneEntry.Name);
                    if (bone == null || boneEntry.Value.ValueKind != JsonValueKind.Object) continue;
                    foreach (JsonProperty tl in boneEntry.Value.EnumerateObject())
                    {
                        if (tl.Value.ValueKind != JsonValueKind.Array) continue;
                        Animation.BoneTimeline t = new Animation.BoneTimeline { boneIndex = bone.Index };
                        List<float> times = new List<float>(), values = new List<float>();
                        foreach (JsonElement key in tl.Value.EnumerateArray())
                        {
                            times.Add(Float(key, "time", 0f));
                            if (tl.Name == "rotate")
                            {
                                values.Add(Float(key, "angle", Float(key, "value", 0f)));
                            }
                            else if (tl.Name == "translate")
                            {
                                values.Add(Float(key, "x", 0f) * Scale);
                                values.Add(Float(key, "y", 0f) * Scale);
                            }
                            else if (tl.Name == "scale")
                            {
                                values.Add(Float(key, "x", 1f));
                                values.Add(Float(key, "y", 1f));
                            }
                        }
                        // Only rotate, translate and scale bone timelines are kept, and key curves
                        // are never read, whereas Spine also reads shear timelines and curves.
                        if (tl.Name == "rotate") t.property = Animation.BoneProperty.Rotate;
                        else if (tl.Name == "translate") t.property = Animation.BoneProperty.Translate;
                        else if (tl.Name == "scale") t.property = Animation.BoneProperty.Scale;
                        else continue;
                        t.times = times.ToArray();
                        t.values = values.ToArray();
                        animation.boneTimelines.Add(t);
                    }
                }
            }
            // Deform, draw order and constraint timelines are never read, and for slots only
            // attachment and colour keys are kept. Spine's reader turns all of these into
            // timelines.
            if (map.TryGetProperty("slots", out e) && e.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty slotEntry in e.EnumerateObject())
                {
                    SlotData slot = data.FindSlot(slotEntry.Name);
                    if (slot == null || slotEntry.Value.ValueKind != JsonValueKind.Object) continue;
                    foreach (JsonProperty tl in slotEntry.Value.EnumerateObject())
                    {
                        if (tl.Value.ValueKind != JsonValueKind.Array) continue;
                        List<float> times = new List<float>();
                        if (tl.Name == "attachment")
                        {
                            List<string> names = new List<string>();
                            foreach (JsonElement key in tl.Value.EnumerateArray())
                            {
                                times.Add(Float(key, "time", 0f));
                                names.Add(Str(key, "name", null));
                            }
                            animation.attachmentTimelines.Add(new Animation.SlotAttachmentTimeline { slotIndex = slot.Index, times = times.ToArray(), names = names.ToArray() });
                        }
                        else if (tl.Name == "color" || tl.Name == "rgba")
                        {
                            List<float> rgba = new List<float>();
                            foreach (JsonElement key in tl.Value.EnumerateArray())
                            {
                                times.Add(Float(key, "time", 0f));
                                float r = 1f, g = 1f, b = 1f, a = 1f;
                                ReadColor(Str(key, "color", "ffffffff"), out r, out g, out b, out a);
                                rgba.Add(r); rgba.Add(g); rgba.Add(b); rgba.Add(a);
                            }
                            animation.colorTimelines.Add(new Animation.SlotColorTimeline { slotIndex = slot.Index, times = times.ToArray(), rgba = rgba.ToArray() });
                        }
                    }
                }
            }
            if (map.TryGetProperty("events", out e) && e.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement key in e.EnumerateArray())
                {
                    EventData ed = data.FindEvent(Str(key, "name", ""));
                    if (ed == null) continue;
                    Event ev = new Event(Float(key, "time", 0f), ed);
                    ev.Int = (int)Float(key, "int", ed.Int);
                    ev.Float = Float(key, "float", ed.Float);
                    ev.String = Str(key, "string", ed.String);
                    ev.Volume = Float(key, "volume", ed.Volume);
                    ev.Balance = Float(key, "balance", ed.Balance);
                    animation.events.Add(ev);
                }
                animation.events.Sort((a, b) => a.Time.CompareTo(b.Time));
            }
            return animation;
        }

        /// <summary>The largest "time" of any key anywhere in the animation.</summary>
        static float MaxTime(JsonElement e)
        {
            float max = 0f;
            if (e.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    if (p.Name == "time" && p.Value.ValueKind == JsonValueKind.Number) max = Math.Max(max, (float)p.Value.GetDouble());
                    else max = Math.Max(max, MaxTime(p.Value));
                }
            }
            else if (e.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement item in e.EnumerateArray()) max = Math.Max(max, MaxTime(item));
            }
            return max;
        }

        static void ReadNames(JsonElement root, string property, List<string> names)
        {
            JsonElement e;
            if (!root.TryGetProperty(property, out e) || e.ValueKind != JsonValueKind.Array) return;
            foreach (JsonElement c in e.EnumerateArray()) names.Add(Str(c, "name", ""));
        }

        /// <summary>The color of an RRGGBB[AA] hex string; white, the default, when there is none.</summary>
        static void ReadColor(string hex, out float r, out float g, out float b, out float a)
        {
            r = g = b = a = 1f;
            if (hex == null || hex.Length < 6) return;
            r = Byte(hex, 0); g = Byte(hex, 2); b = Byte(hex, 4);
            if (hex.Length >= 8) a = Byte(hex, 6);
        }

        static float Byte(string hex, int at)
        {
            int v;
            return int.TryParse(hex.Substring(at, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v) ? v / 255f : 1f;
        }

        static string Str(JsonElement map, string name, string fallback)
        {
            JsonElement v;
            if (map.ValueKind != JsonValueKind.Object || !map.TryGetProperty(name, out v)) return fallback;
            return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? null : v.ToString();
        }

        static float Float(JsonElement map, string name, float fallback)
        {
            JsonElement v;
            if (map.ValueKind != JsonValueKind.Object || !map.TryGetProperty(name, out v)) return fallback;
            if (v.ValueKind == JsonValueKind.Number) return (float)v.GetDouble();
            if (v.ValueKind == JsonValueKind.True) return 1f;
            if (v.ValueKind == JsonValueKind.False) return 0f;
            return fallback;
        }

        static float[] Floats(JsonElement map, string name, float scale)
        {
            JsonElement v;
            if (map.ValueKind != JsonValueKind.Object || !map.TryGetProperty(name, out v) || v.ValueKind != JsonValueKind.Array) return new float[0];
            List<float> list = new List<float>();
            foreach (JsonElement n in v.EnumerateArray()) if (n.ValueKind == JsonValueKind.Number) list.Add((float)n.GetDouble() * scale);
            return list.ToArray();
        }
    }
}
