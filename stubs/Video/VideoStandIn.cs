// STAND-IN for video playback, which MonoGame DesktopGL does not implement (its Video and VideoPlayer
// throw NotImplementedException). Compiled into RenvoLix (see RenvoLix.csproj), so these local types
// win over MonoGame's of the same name (warning CS0436, suppressed) and
// 001_RenvoLix/src/Design_Video.cs and 001_RenvoLix/src/Visual_Video.cs bind to them unchanged.
// Nothing is decoded: a video is only a duration and a size.
// Its .xnb (written at build time by stubs/EffectCompiler) names VideoStandInReader and holds
// int32 milliseconds, int32 width, int32 height.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Video
    {
        public TimeSpan Duration { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        internal GraphicsDevice GraphicsDevice;
    }

    public sealed class VideoStandInReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            var video = existingInstance ?? new Video();
            video.Duration = TimeSpan.FromMilliseconds(input.ReadInt32());
            video.Width = input.ReadInt32();
            video.Height = input.ReadInt32();
            var service = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            video.GraphicsDevice = service?.GraphicsDevice;
            return video;
        }
    }

    /// <summary>Plays nothing: reports Playing until the video's duration has passed on the wall clock,
    /// then Stopped. Its texture is a blank dark grey of the video's size.</summary>
    public sealed class VideoPlayer : IDisposable
    {
        readonly Stopwatch clock = new Stopwatch();
        Video video;
        Texture2D texture;
        bool stopped = true;

        public MediaState State
        {
            get
            {
                if (video == null || stopped || clock.Elapsed >= video.Duration) return MediaState.Stopped;
                return MediaState.Playing;
            }
        }

        public void Play(Video video)
        {
            if (video == null) throw new ArgumentNullException(nameof(video));
            if (this.video != video && texture != null) { texture.Dispose(); texture = null; }
            this.video = video;
            stopped = false;
            clock.Restart();
        }

        public void Stop() { stopped = true; clock.Reset(); }

        public Texture2D GetTexture()
        {
            if (video == null) throw new InvalidOperationException("No video is playing.");
            if (texture == null)
            {
                int w = Math.Max(1, video.Width), h = Math.Max(1, video.Height);
                texture = new Texture2D(video.GraphicsDevice, w, h);
                var pixels = new Color[w * h];
                Array.Fill(pixels, new Color(32, 32, 32, 255));
                texture.SetData(pixels);
            }
            return texture;
        }

        public void Dispose()
        {
            Stop();
            texture?.Dispose();
            texture = null;
        }
    }
}
