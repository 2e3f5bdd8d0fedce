/*
 * Lists three landform kinds that can be stored in serialized fields.
 */
using System;

[Serializable]
public enum FeatureType
{
	Mountains,
	Hills,
	Plateaus,
	
}
