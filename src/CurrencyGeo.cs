/*
 * Holds two public string lists, one for countries and one for country codes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurrencyGeo
{
	public List<string> Countries;
	public List<string> CountryCodes;
}
