/*
 * Lets an object report whether it uses a sprite collection and rebuild on request.
 */
namespace tk2dRuntime
{
	using UnityEngine;

	public interface ISpriteCollectionForceBuild
	{
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		void ForceBuild();
	}
}
