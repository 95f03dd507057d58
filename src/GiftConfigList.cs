/*
 * Bundles a gift configuration with a set of public keys, extending VersionControl.
 */
using UnityEngine;
using Braririx;
using System.Runtime.Serialization.Json;

public class GiftConfigList : VersionControl
{
	public ConfigGift giftConfig;
	public PublicKeys publicKeys;
}
