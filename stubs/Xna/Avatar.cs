// Plain stand-in for XNA's Xbox-only avatar system (Microsoft.Xna.Framework.Avatar): descriptions carry no look,
// animations hold no pose, and the renderer draws nothing.
using System;

namespace Microsoft.Xna.Framework.Avatar
{
    public enum AvatarAnimationPreset
    {
        Stand0,
        Celebrate,
        Clap,
        Wave,
        MaleAngry,
        MaleConfused,
        MaleCry
    }

    public class AvatarDescription
    {
        public static AvatarDescription CreateRandom()
        {
            return new AvatarDescription();
        }
    }

    public class AvatarAnimation
    {
        public AvatarAnimation(AvatarAnimationPreset preset)
        {
        }

        public void Update(TimeSpan elapsedAnimationTime)
        {
        }
    }

    public class AvatarRenderer
    {
        public AvatarRenderer(AvatarDescription avatarDescription)
        {
        }

        public void Draw(AvatarAnimation animation)
        {
        }
    }
}
