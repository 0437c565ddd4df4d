/*
 * Plain data holder pairing mMoneyPM and a level with a list of BaseType entries.
 */
using System.Collections.Generic;

public class CreatureOptions
{
	public int mMoneyPM;
	public int mLevel;
	public List<BaseType> mTypes = new List<BaseType>();
}
