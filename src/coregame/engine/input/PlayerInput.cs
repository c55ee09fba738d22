/*
 * Represents player inputs as objects with a short string code. Directions, skills and completion
 * are shared static instances, while each battle skill purchase gets a new instance. FromCode
 * turns a code back into an input and returns the shared instance for each fixed code. That is why
 * callers such as InputManager can compare inputs by reference with ==.
 */
using System;
using coregame.engine.skill;

namespace coregame.engine.input {
  public class PlayerInput {
    private PlayerInput(string code, SkillType skillType) {
      Code = code;
      SkillType = skillType;
    }

    private PlayerInput(int amount, int skillId) {
      // Buy codes have the form "+<skillId>x<amount>", so BuySkillInBattle(2, 14) gives "+14x2".
      // SkillType keeps its enum default.
      Code = "+" + skillId + "x" + amount;
      BuySkillAmount = amount;
      BuySkillId = skillId;
    }

    public static PlayerInput Left = new PlayerInput("L", SkillType.None);
    public static PlayerInput Right = new PlayerInput("R", SkillType.None);
    public static PlayerInput Up = new PlayerInput("U", SkillType.None);
    public static PlayerInput Down = new PlayerInput("B", SkillType.None);
    public static PlayerInput Kidd = new PlayerInput("KI", SkillType.Kidd);
    public static PlayerInput Health = new PlayerInput("HE", SkillType.Heal);
    public static PlayerInput DetectMines = new PlayerInput("DE", SkillType.DetectMines);
    public static PlayerInput Napalm = new PlayerInput("NA", SkillType.Napalm);
    public static PlayerInput Complete = new PlayerInput("End", SkillType.None);

    public static PlayerInput BuySkillInBattle(int amount, int skillId) {
      return new PlayerInput(amount, skillId);
    }

    public string Code { get; private set; }
    public SkillType SkillType { get; private set; }
    public int BuySkillAmount { get; private set; }
    public int BuySkillId { get; private set; }

    public static PlayerInput FromCode(string code) {
      if (code == Left.Code) {
        return Left;
      }

      if (code == Right.Code) {
        return Right;
      }

      if (code == Up.Code) {
        return Up;
      }

      if (code == Down.Code) {
        return Down;
      }

      if (code == Kidd.Code) {
        return Kidd;
      }

      if (code == Health.Code) {
        return Health;
      }

      if (code == Napalm.Code) {
        return Napalm;
      }

      if (code == DetectMines.Code) {
        return DetectMines;
      }

      if (code == Complete.Code) {
        return Complete;
      }

      // Parses a buy code. For "+14x2" the x is at index 3, so Substring(1, 2) is "14" and
      // Substring(4) is "2". A code with no x makes Substring throw ArgumentOutOfRangeException,
      // and non-digit parts make Int32.Parse throw.
      if (code.StartsWith("+")) {
        var index = code.IndexOf("x", StringComparison.Ordinal);
        var skillIdStr = code.Substring(1, index - 1);
        var amountStr = code.Substring(index + 1);
        var skillId = Int32.Parse(skillIdStr);
        var amount = Int32.Parse(amountStr);
        return new PlayerInput(amount, skillId);
      }

      throw new ArgumentOutOfRangeException("Unknown code: " + code);
    }
  }
}
