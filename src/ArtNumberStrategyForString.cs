/*
 * Extends ArtNumberStrategyForInt with sign sprites and ignores any SetFormat string.
 */
using UnityEngine;

public class ArtNumberStrategyForString : ArtNumberStrategyForInt
{
	public Sprite[] signSprite;


	public override void SetFormat(string format)
	{
	}
}
