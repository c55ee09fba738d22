/*
 * Presentation side of the core game, which the engine calls to show each step of a mission:
 * spawning the field, fog, map objects, moves, attacks, dialogs, effects, camera and waits. Every
 * method but InitContext, Log and AllowComplete returns an IChainable instead of acting on its
 * own.
 */
using System.Collections.Generic;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.skill;
using coregame.engine.support;
using coregame.engine.tile;

namespace coregame {
    public interface IRenderer {
        IChainable GetInitialChainable();
        void InitContext(Context ctx);
        IChainable CompleteMission(bool success, List<string> moves);
        IChainable SpawnField(Tile center, List<Skill> skills, int width, int height);
        IChainable RemoveFog(Tile tile);
        IChainable ShowMapObject(MapObject mapObject);
        IChainable HideMapObject(MapObject mapObject);
        IChainable UpdateMapObject(MapObject mapObject);
        IChainable ShowReward(int typeId, Tile location);
        /// <summary>
        /// ICoreEngine's only member is FeedPlayerInput, so this is how the renderer can hand a
        /// PlayerInput back to the engine it waits for.
        /// </summary>
        IChainable WaitPlayerInput(ICoreEngine engine);
        IChainable Zoom(bool @default);
        IChainable InvalidHeroMove(Character hero, int x, int y);
        IChainable HeroMove(Character hero, Tile destination);
        IChainable CameraMove(int targetX, int targetY);
        IChainable EnemyMove(Character enemy, Tile destination);
        IChainable SkipFrames(int count);
        IChainable Attack(Tile from, Tile to, Damage damage, bool ranged);
        IChainable ShowDialog(string text);
        IChainable ShowStoryDialog(string textKey, string npcAssetKey, bool left);
        IChainable ShowEffect(UiEffect effect, Tile where);
        IChainable Wait(double duration);
        IChainable Empty();
        void Log(string value);
        void AllowComplete();
    }
}
