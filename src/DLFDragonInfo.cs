/*
 * Holds inspector-assigned references for a dragon info panel (name, type, experience slider,
 * elements, rank, armor, library stat containers) plus a string id; it contains no logic.
 */
using System;
using Garsatia.Gui;
using UnityEngine;

public class DLFDragonInfo : MonoBehaviour
{
	public String mId;

	public UILabel dragonName;
	public UILabel dragonType;
	public UILabel dragonExpLabel;
	public CarouselElementList mElementListManager;
	public DragonRankLabel draconRank;
	public DLFCompositeColorSlider DragonExpSlider;
	public DragonArmorPicture dragonArmor;

	public GameObject libraryAttackContainer;
	public UILabel libraryAttackLabel;

	public GameObject libraryHealthContainer;
	public UILabel libraryHealthLabel;
}
