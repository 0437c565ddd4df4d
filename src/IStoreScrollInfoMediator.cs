/*
 * Contract that exposes only the select button UILabel for a store scroll entry.
 */
using UnityEngine;

public interface IStoreScrollInfoMediator
{
	//Params
	UILabel	SelectButtonLabel{get;}
}
