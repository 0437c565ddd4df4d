/*
 * Contract that generates synthetic input events: click, double click, press state, a Vector2 drag
 * delta and a float scroll delta.
 */
using UnityEngine;

namespace GameInput
{
    public interface IInputAdapter : IViewService, IServiceBase
    {
        void GenerateClickEvent();

        void GenerateDragEvent(Vector2 delta);

        void GenerateScrollEvent(float delta);

        void GenerateDoubleClickEvent();

        void GeneratePressEvent(bool isDown);
    }
}
