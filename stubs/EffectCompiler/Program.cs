// STAND-IN TOOL, not MonoGame's effect compiler. MonoGame's content tool cannot compile .fx on this
// platform, so this writes MonoGame's OpenGL effect format (MGFX version 10, wrapped in an .xnb for
// Content.Load<Effect>) straight from a hand-written GLSL 1.10 pixel shader. The pass has no vertex
// shader, so SpriteBatch's own stays bound (its outputs: vFrontColor, vTexCoord0).
// It also writes the .xnb files of the stand-in videos (read by stubs/Video/VideoStandIn.cs).
//
//   EffectCompiler effect <in.glsl> <out.xnb>
//   EffectCompiler video <out.xnb> <milliseconds> <width> <height>
//
// Directives in the GLSL file, one per line:
//   //! texture <name> <slot>   sampler uniform ps_s<slot>, bound to a Texture2D parameter <name>
//   //! param <name> <float|float2|float3|float4>
//                               a parameter in ps_uniforms_vec4[i], i = order of the param lines
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

static class Program
{
    const string EffectReader = "Microsoft.Xna.Framework.Content.EffectReader, MonoGame.Framework";
    const string VideoReader = "Microsoft.Xna.Framework.Media.VideoStandInReader, RenvoLix";

    static int Main(string[] args)
    {
        try
        {
            if (args.Length == 3 && args[0] == "effect")
                WriteXnb(args[2], EffectReader, w => { byte[] fx = Mgfx(File.ReadAllText(args[1])); w.Write(fx.Length); w.Write(fx); });
            else if (args.Length == 5 && args[0] == "video")
                WriteXnb(args[1], VideoReader, w => { w.Write(int.Parse(args[2])); w.Write(int.Parse(args[3])); w.Write(int.Parse(args[4])); });
            else
            {
                Console.Error.WriteLine("usage: EffectCompiler effect <in.glsl> <out.xnb> | video <out.xnb> <ms> <width> <height>");
                return 2;
            }
            return 0;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("EffectCompiler: error: " + e.Message);
            return 1;
        }
    }

    // XNB: "XNB", platform 'd' (DesktopGL), version 5, flags 0 (uncompressed), file size, one type reader, no shared resources.
    static void WriteXnb(string path, string reader, Action<BinaryWriter> body)
    {
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        w.Write(Encoding.ASCII.GetBytes("XNBd"));
        w.Write((byte)5);
        w.Write((byte)0);
        w.Write(0); // size, patched below
        w.Write7BitEncodedInt(1);
        w.Write(reader);
        w.Write(0); // reader version
        w.Write7BitEncodedInt(0); // shared resources
        w.Write7BitEncodedInt(1); // primary object: reader #1
        body(w);
        w.Flush();
        byte[] bytes = ms.ToArray();
        BitConverter.GetBytes(bytes.Length).CopyTo(bytes, 6);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        File.WriteAllBytes(path, bytes);
    }

    static byte[] Mgfx(string glsl)
    {
        var floats = new List<(string name, int cols)>();
        var textures = new List<(string name, int slot)>();
        foreach (string raw in glsl.Split('\n'))
        {
            string[] f = raw.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length != 4 || f[0] != "//!")
                continue;
            if (f[1] == "texture")
                textures.Add((f[2], int.Parse(f[3])));
            else if (f[1] == "param" && f[3].StartsWith("float"))
                floats.Add((f[2], f[3] == "float" ? 1 : int.Parse(f[3].Substring(5))));
            else
                throw new InvalidDataException("bad directive: " + raw.Trim());
        }
        if (floats.Count > 0 && !glsl.Contains("ps_uniforms_vec4[" + floats.Count + "]"))
            throw new InvalidDataException("GLSL must declare uniform vec4 ps_uniforms_vec4[" + floats.Count + "]");
        foreach (var t in textures)
            if (!glsl.Contains("sampler2D ps_s" + t.slot))
                throw new InvalidDataException("GLSL must declare uniform sampler2D ps_s" + t.slot);

        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        // Constant buffers: one, each float parameter in its own vec4 register.
        w.Write(floats.Count > 0 ? 1 : 0);
        if (floats.Count > 0)
        {
            w.Write("ps_uniforms_vec4");
            w.Write((short)(16 * floats.Count));
            w.Write(floats.Count);
            for (int i = 0; i < floats.Count; i++) { w.Write(i); w.Write((ushort)(16 * i)); }
        }
        // Shaders: one pixel shader.
        w.Write(1);
        w.Write(false);
        byte[] code = Encoding.ASCII.GetBytes(glsl);
        w.Write(code.Length);
        w.Write(code);
        w.Write((byte)textures.Count);
        for (int i = 0; i < textures.Count; i++)
        {
            w.Write((byte)0); // Sampler2D
            w.Write((byte)textures[i].slot); // texture slot
            w.Write((byte)textures[i].slot); // sampler slot
            w.Write(false); // no sampler state of its own
            w.Write("ps_s" + textures[i].slot);
            w.Write((byte)(floats.Count + i)); // parameter index
        }
        w.Write((byte)(floats.Count > 0 ? 1 : 0));
        if (floats.Count > 0) w.Write((byte)0);
        w.Write((byte)0); // no vertex attributes
        // Parameters: the floats, then the textures.
        w.Write(floats.Count + textures.Count);
        foreach (var p in floats)
        {
            w.Write((byte)(p.cols == 1 ? 0 : 1)); // Scalar / Vector
            w.Write((byte)3); // Single
            w.Write(p.name);
            w.Write(""); // semantic
            w.Write(0); // annotations
            w.Write((byte)1); // rows
            w.Write((byte)p.cols);
            w.Write(0); // elements
            w.Write(0); // struct members
            for (int c = 0; c < p.cols; c++) w.Write(0f);
        }
        foreach (var t in textures)
        {
            w.Write((byte)3); // Object
            w.Write((byte)7); // Texture2D
            w.Write(t.name);
            w.Write("");
            w.Write(0);
            w.Write((byte)0);
            w.Write((byte)0);
            w.Write(0);
            w.Write(0);
        }
        // Techniques: one, with one pass: no vertex shader (-1), pixel shader 0, no render states.
        w.Write(1);
        w.Write("Main");
        w.Write(0);
        w.Write(1);
        w.Write("P0");
        w.Write(0);
        w.Write(-1);
        w.Write(0);
        w.Write(false); w.Write(false); w.Write(false);
        w.Write(Encoding.ASCII.GetBytes("MGFX"));
        w.Flush();
        byte[] body = ms.ToArray();

        // Header: "MGFX", version 10, profile 0 (OpenGL), effect key. The GraphicsDevice caches effects by
        // that key, so it is a hash (FNV-1a) of everything after the header.
        uint key = 2166136261;
        foreach (byte b in body) key = (key ^ b) * 16777619;
        var head = new MemoryStream();
        var hw = new BinaryWriter(head);
        hw.Write(Encoding.ASCII.GetBytes("MGFX"));
        hw.Write((byte)10);
        hw.Write((byte)0);
        hw.Write((int)key);
        hw.Write(body);
        hw.Flush();
        return head.ToArray();
    }
}
