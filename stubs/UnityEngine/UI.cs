// Stand-in for the Unity engine: the UI and video components that the scripts use.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Font font;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public double time;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public Texture texture { get; private set; }

        /// <summary>
        /// Preparing finishes at once here, whereas Unity prepares asynchronously over later
        /// frames.
        /// </summary>
        public void Prepare()
        {
            isPrepared = true;
            texture = texture ?? new Texture { name = name };
        }

        public void Play() => isPlaying = true;

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        internal override void Tick(float seconds) => time += isPlaying ? seconds : 0;
    }
}
