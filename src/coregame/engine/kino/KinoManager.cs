/*
 * Runs scripted in-mission scenarios. Each added item waits in the active list until a game event
 * reports its trigger. OnMissionStart, OnMissionEnd, OnTileStep and OnDie each pass a trigger type
 * and a test to OnTrigger, which takes the first matching item off the list and runs its actions.
 * RunActions orders the actions by their Order value, and DoAction sends each one to a handler
 * that changes game state and returns the renderer chainable for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using coregame.engine.action.impl;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.skill;
using coregame.engine.tile;
using library.tutorialItem.tutorialItem;
using library.tutorialItem.tutorialItem.trigger;
using library.tutorialItem.tutorialItem.trigger.inMissionTrigger;
using library.tutorialItem.tutorialItemActions;
using library.tutorialItem.tutorialItemActions.tutorialItemActions;
using utils.lang;

namespace coregame.engine.kino {
  public class KinoManager {
    /// <summary>
    /// Holds the scenarios not yet fired. An item leaves the list on its first match, so each fires
    /// at most once, and items whose triggers both match fire in the order they were added.
    /// </summary>
    private readonly List<TutorialItemInMission> _active = new List<TutorialItemInMission>();

    public KinoManager() {
    }

    public void AddScenario(TutorialItemInMission item) {
      _active.Add(item);
    }

    private IChainable OnTrigger<T>(Predicate<T> predicate, Context ctx) where T : InMissionTrigger {
      // Compares exact runtime types, so a subclass of T never matches. The cast runs only after
      // that check succeeds, because && short-circuits.
      var scenario = _active.Find(i => i.Trigger.GetType() == typeof(T) && predicate((T) i.Trigger));
      if (scenario != null) {
        _active.Remove(scenario);
        return RunActions(scenario.Actions, ctx);
      } else {
        // Returning an empty chainable when nothing matches means callers can always chain the
        // result.
        return ctx.Renderer.Empty();
      }
    }

    public IChainable OnMissionStart(Context ctx) {
      return OnTrigger<InMissionTriggerStart>(t => true, ctx);
    }

    public IChainable OnMissionEnd(Context ctx) {
      return OnTrigger<InMissionTriggerEnd>(t => true, ctx);
    }

    public IChainable OnTileStep(Tile location, Context ctx) {
      return OnTrigger<InMissionTriggerTile>(t => t.Tiles.Any(a => a.X == location.X && a.Y == location.Y), ctx);
    }

    public IChainable OnDie(int characterId, Context ctx) {
      return OnTrigger<InMissionTriggerDeath>(t => t.Id == characterId, ctx);
    }

    private IChainable RunActions(List<TutorialItemActions> actions, Context ctx) {
      var chainable = ctx.Renderer.Empty();
      // Groups actions by Order and runs the groups in ascending key order. For orders 2, 1, 1,
      // the two order-1 actions run together, then the order-2 action. Each group is added with
      // Then to the initial empty chainable, which is what gets returned, so an empty list yields
      // just Empty().
      foreach (var grouped in actions.GroupBy(a => a.Order).OrderBy(g => g.Key)) {
        var list = grouped.ToList();
        if (list.Count == 1) {
          chainable.Then(DoAction(list[0], ctx));
        } else {
          // Actions sharing an Order start together under WhenAll on a fresh empty chainable.
          chainable.Then(ctx.Renderer.Empty().WhenAll(list.Select(a => DoAction(a, ctx)).ToArray()));
        }
      }

      return chainable;
    }

    private IChainable DoAction(TutorialItemActions action, Context ctx) {
      // Each case casts with as, so an action whose reported type does not match its class reaches
      // its handler as null. An unlisted type throws ArgumentOutOfRangeException.
      switch (action.GetTutorialItemActionsType()) {
        case TutorialItemActionsType.OpenFog:
          return DoOpenMap(action as TutorialItemActionsOpenFog, ctx);
        case TutorialItemActionsType.MoveCamera:
          return DoMoveCamera(action as TutorialItemActionsMoveCamera, ctx);
        case TutorialItemActionsType.MoveCameraToHero:
          return DoMoveCameraToHero(action as TutorialItemActionsMoveCameraToHero, ctx);
        case TutorialItemActionsType.UseSkill:
          return DoUseSkill(action as TutorialItemActionsUseSkill, ctx);
        case TutorialItemActionsType.Move:
          return DoMove(action as TutorialItemActionsMove, ctx);
        case TutorialItemActionsType.Spawn:
          return DoSpawn(action as TutorialItemActionsSpawn, ctx);
        case TutorialItemActionsType.Attack:
          return DoAttack(action as TutorialItemActionsAttack, ctx);
        case TutorialItemActionsType.Dialogue:
          return DoDialogue(action as TutorialItemActionsDialogue, ctx);
        case TutorialItemActionsType.Hide:
          return DoHide(action as TutorialItemActionsHide, ctx);
        case TutorialItemActionsType.Ani:
          return DoAni(action as TutorialItemActionsAni, ctx);
        case TutorialItemActionsType.Wait:
          return DoWait(action as TutorialItemActionsWait, ctx);
        case TutorialItemActionsType.Zoom:
          return DoZoom(action as TutorialItemActionsZoom, ctx);
        case TutorialItemActionsType.ShowHand:
          return DoShowHand(action as TutorialItemActionsShowHand, ctx);
        case TutorialItemActionsType.HideHand:
          return DoHideHand(action as TutorialItemActionsHideHand, ctx);
        case TutorialItemActionsType.ShowSwipe:
          return DoShowSwipe(action as TutorialItemActionsShowSwipe, ctx);
        case TutorialItemActionsType.EndMission:
          return DoEndMission(action as TutorialItemActionsEndMission, ctx);
        case TutorialItemActionsType.Arrow:
          return DoArrow(action as TutorialItemActionsArrow, ctx);
        case TutorialItemActionsType.Immortal:
          return DoImmortal(ctx);
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    private IChainable DoHide(TutorialItemActionsHide action, Context ctx) {
      var obj = ctx.IdPool.GetOrNull(action.Id);
      if (obj == null) {
        return ctx.Renderer.Empty();
      }

      // The object is taken off its tile's MapObjects before the hide plays, but it stays in
      // IdPool, so later actions can still look it up by id.
      obj.Location.MapObjects.Remove(obj);
      return obj.Hide(ctx);
    }

    private IChainable DoUseSkill(TutorialItemActionsUseSkill action, Context ctx) {
      // Uses the first skill with a matching SkillId; if none is found it returns an empty
      // chainable.
      var skill = ctx.SkillManager.SkillsList.Find(v => v.SkillId == action.SkillId);
      if (skill == null) {
        return ctx.Renderer.Empty();
      } else {
        return skill.Apply(ctx);
      }
    }

    private IChainable DoMoveCameraToHero(TutorialItemActionsMoveCameraToHero action, Context ctx) {
      return ctx.Renderer.CameraMove(ctx.Hero.Location.X, ctx.Hero.Location.Y);
    }

    private IChainable DoOpenMap(TutorialItemActionsOpenFog action, Context ctx) {
      // Coordinates off the map give a null tile, which is skipped. Otherwise ActionOpenMap is
      // applied with the action's radius around that tile.
      var tile = ctx.GetTileOrNullAt(action.X, action.Y);
      if (tile == null) {
        return ctx.Renderer.Empty();
      }
      return new ActionOpenMap(action.Radius, tile).Apply(ctx);
    }

    private IChainable DoMoveCamera(TutorialItemActionsMoveCamera action, Context ctx) {
      return ctx.Renderer.CameraMove(action.X, action.Y);
    }

    private IChainable DoMove(TutorialItemActionsMove action, Context ctx) {
      var obj = ctx.IdPool.GetOrNull(action.Id);
      if (obj == null) {
        return ctx.Renderer.Empty();
      }

      var tile = ctx.GetTileOrNullAt(action.X, action.Y);
      if (tile == null) {
        return ctx.Renderer.Empty();
      }

      // Game state moves first, then the matching animation is returned. A failed object or tile
      // lookup skips the action.
      obj.MoveToLocation(tile);
      // The hero is recognised by reference, and any other object goes through EnemyMove. Both
      // paths cast to Character, which throws InvalidCastException for any other object.
      if (obj == ctx.Hero) {
        return ctx.Renderer.HeroMove((Character) obj, tile);
      } else {
        return ctx.Renderer.EnemyMove((Character) obj, tile);
      }
    }

    private IChainable DoSpawn(TutorialItemActionsSpawn action, Context ctx) {
      var npc = new Npc(action.Id, action.Health, action.Damage, action.Armor, action.Radius, action.AssetKey);
      // Registering under action.Id lets later Move, Attack and Hide actions address the spawned
      // Npc.
      ctx.IdPool[action.Id] = npc;
      npc.MoveToLocation(ctx.GetTileOrNullAt(action.X, action.Y));
      return npc.Show(ctx);
    }

    private IChainable DoAttack(TutorialItemActionsAttack action, Context ctx) {
      // Unlike Move and Hide, this uses the IdPool indexer without a null check, and both entries
      // are cast to Character.
      var attacker = (Character) ctx.IdPool[action.AttackerId];
      var target = (Character) ctx.IdPool[action.TargetId];
      return new AttackAction(attacker, target).Apply(ctx);
    }

    private IChainable DoDialogue(TutorialItemActionsDialogue action, Context ctx) {
      return ctx.Renderer.ShowStoryDialog(action.TextKey, action.NpcKey, action.Left);
    }

    private IChainable DoAni(TutorialItemActionsAni action, Context ctx) {
      return ctx.Renderer.ShowEffect(new AniEffect(action.AssetKey), ctx.GetTileOrNullAt(action.X, action.Y));
    }

    private IChainable DoWait(TutorialItemActionsWait action, Context ctx) {
      // Ms is scaled by 0.001 before it reaches Wait, so 1500 becomes 1.5.
      return ctx.Renderer.Wait(action.Ms * 0.001);
    }

    private IChainable DoZoom(TutorialItemActionsZoom action, Context ctx) {
      return ctx.Renderer.Zoom(action.Normal);
    }

    private IChainable DoShowHand(TutorialItemActionsShowHand action, Context ctx) {
      // The hand is anchored at the tile for X and Y, which is null when those coordinates are off
      // the map.
      return ctx.Renderer.ShowEffect(new TutorHandEffect(true), ctx.GetTileOrNullAt(action.X, action.Y));
    }

    private IChainable DoHideHand(TutorialItemActionsHideHand action, Context ctx) {
      // Effects not tied to a place, here and in the handlers below, pass null as the tile.
      return ctx.Renderer.ShowEffect(new TutorHandEffect(false), null);
    }

    private IChainable DoShowSwipe(TutorialItemActionsShowSwipe action, Context ctx) {
      return ctx.Renderer.ShowEffect(new HandSwipe(), null);
    }

    private IChainable DoEndMission(TutorialItemActionsEndMission action, Context ctx) {
      return ctx.Renderer.ShowEffect(new EffectEndMission(), null);
    }

    private IChainable DoArrow(TutorialItemActionsArrow action, Context ctx) {
      return ctx.Renderer.ShowEffect(new CompleteArrow(), null);
    }

    private IChainable DoImmortal(Context ctx) {
      // Only changes the hero's state; nothing is animated, so an empty chainable is returned.
      ctx.Hero.Immortal();
      return ctx.Renderer.Empty();
    }
  }
}
