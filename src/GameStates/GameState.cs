/*
 * Contract each screen state implements: setup, cleanup, event polling, update, drawing.
 */
namespace BlindShark.GameStates
{
    public interface GameState
    {
        void Init();
        void CleanUp();
        void HandleEvents();
        void Update();
        void Draw();
    }

}
