/*
 * Builds GUI mediators, by generic type or by a runtime Type, under a parent GameObject with an
 * optional view model and prefab, and destroys them; Init supplies the container and helpers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IGuiFactory
{
    T Create<T>(GameObject parent, IViewModel viewModel = null, GameObject prefab = null, bool createGO = true) where T : GuiMediatorBase;

    GuiMediatorBase Create(Type type, GameObject parent, IViewModel viewModel, GameObject prefab = null, bool createGO = true);

    void Init(IServiceContainer container, IQuestHintAction questHintAction, TutorialObjectRegister tutorialObjectRegister);

    void DestroyGui(GuiMediatorBase guiMediatorBase);
    
    Dictionary<Type, string> MeditorToPrefab { get; }
}
