// Stand-in for the Spine runtime (Spine, Spine.Unity): the skeleton data of the roles is missing art,
// so nothing is drawn or animated. It keeps what the scripts set and read back: the animation set on
// each track with its loop flag, the time scale, and the bones (made on first look-up) with ScaleX.
using System.Collections.Generic;

namespace Spine
{
	public class TrackEntry
	{
		public int TrackIndex;
		public string Animation;
		public bool Loop;
	}

	public class AnimationState
	{
		public readonly Dictionary<int, TrackEntry> Tracks = new Dictionary<int, TrackEntry>();

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = new TrackEntry { TrackIndex = trackIndex, Animation = animationName, Loop = loop };
			Tracks[trackIndex] = entry;
			return entry;
		}
	}

	public class Bone
	{
		public string Name;
		public float ScaleX = 1;
	}

	public class Skeleton
	{
		readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();

		public Bone FindBone(string boneName)
		{
			Bone bone;
			if (!bones.TryGetValue(boneName, out bone))
			{
				bone = new Bone { Name = boneName };
				bones[boneName] = bone;
			}
			return bone;
		}
	}
}

namespace Spine.Unity
{
	public class SkeletonAnimation : UnityEngine.MonoBehaviour
	{
		public Spine.AnimationState state = new Spine.AnimationState();
		public Spine.Skeleton skeleton = new Spine.Skeleton();
		public float timeScale = 1;

		public Spine.Skeleton Skeleton { get { return skeleton; } }
	}
}
