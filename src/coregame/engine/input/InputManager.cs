/*
 * Tracks one flag, set by WaitNapalm, that gates input. While it is set, SkipFieldMove returns
 * true and ShouldSkipInput rejects every input except the four directions. The first direction
 * input clears the flag and is let through.
 */
namespace coregame.engine.input {
  public class InputManager {
    private bool _napalm;

    public InputManager() {
    }

    public bool ShouldSkipInput(PlayerInput input) {
      if (_napalm) {
        var cond =
            input == PlayerInput.Left ||
            input == PlayerInput.Right ||
            input == PlayerInput.Up ||
            input == PlayerInput.Down;
        if (!cond) {
          return true;
        } else {
          _napalm = false;
          return false;
        }
      } else {
        return false;
      }
    }

    public void WaitNapalm() {
      _napalm = true;
    }

    public bool SkipFieldMove() {
      return _napalm;
    }
  }
}
