/*
 * Shows an armor piece's icon and rarity. Setup looks up the armor definition, shows a spinner
 * sprite, and requests the icon texture asynchronously; the callback sets the texture and hides
 * the spinner unless the component was already destroyed. While the spinner is active, Update
 * turns it in steps, and clicking opens the armor info dialog for the stored model.
 */
using UnityEngine;
using Assets.Scripts.GameData.ViewModels;

public class DragonArmorPicture : MonoBehaviour
{
    public float LoaderAngleStep = -30;
    public float LoaderRotationSpeed = 10;

    public UITexture mArmorPic;
    public RarityRatingElement mRarity;
    public UISprite SkillIconLoader;

    private ArmorModel mArmorModel;
    private Transform loaderTransform;

    private bool mDestroyed;

    public void Setup(ArmorModel _armor_model)
    {
        mArmorModel = _armor_model;

        var armorDef = Locator.GlobalModel.Definitions.Armors.GetArmor(mArmorModel.TypeId);

        if (SkillIconLoader != null)
            NGUITools.SetActive(SkillIconLoader.gameObject, true);

        ResourceStorage.Instance.Get<Texture>(armorDef.IconId, this, _texture =>
        {
            // Once OnDestroy has run, a late texture callback must not touch this object's
            // widgets.
            if (mDestroyed) return;

            if (mArmorPic != null)
                mArmorPic.mainTexture = _texture;

            if (SkillIconLoader != null)
                NGUITools.SetActive(SkillIconLoader.gameObject, false);
        });

        mRarity.ViewModel.SetRarity(armorDef.Rarity);
    }

    void Start()
    {
        if (SkillIconLoader != null)
            loaderTransform = SkillIconLoader.transform;

        mDestroyed = false;
    }

    public void OnClick()
    {
        var dialog = GuiManager.I.ShowDialog<DialogArmorInfoMediator>();
        dialog.Init(mArmorModel, ArmorSnapshot.GetArmorSnapshot(mArmorModel));
    }

    void Update()
    {
        if (SkillIconLoader != null && NGUITools.GetActive(SkillIconLoader))
        {
            Vector3 angles = loaderTransform.localRotation.eulerAngles;
            // The angle is the step times the rounded tick count: with step -30 and speed 10, at
            // 1.26 seconds round(12.6) is 13, giving -390 degrees, so the spinner jumps 30 degrees
            // ten times a second.
            angles.z = LoaderAngleStep * Mathf.RoundToInt(Time.time * LoaderRotationSpeed);
            loaderTransform.localRotation = Quaternion.Euler(angles);
        }
    }

    private void OnDestroy()
    {
        mDestroyed = true;
    }
}
