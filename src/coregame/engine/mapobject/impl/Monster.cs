/*
 * Implements a mobile enemy. Turn activates it when the hero comes within Radius of its fogged
 * tile, counts its lifetime once it is visible, and moves it toward an attack spot while the hero
 * is within Aggressivity. Attack gathers attack points each call and strikes when enough have
 * built up and the hero is reachable. A stun boost stops both actions.
 */
using System;
using System.Linq;
using coregame.engine.action.impl;
using coregame.engine.boost;
using coregame.engine.ctx;
using coregame.engine.tile;
using coregame.model;
using utils.SimpleJSON;
using utils.lang;

namespace coregame.engine.mapobject.impl {
    public class Monster : Enemy {
        public readonly int Aggressivity;

        /// <summary>
        /// Grows by 100 per Attack call; each attack spends AttackSpeed × 100 of it.
        /// </summary>
        private int _attackPoints = 0;
        private int _stunMoves;

        public Monster(JSONNode config) : base(config) {
            Aggressivity = config["aggressivity"].AsInt;
        }

        private bool IsStunned() {
            return Boosts.Any(boost => boost.GetBoostType() == BoostType.Stun);
        }

        public override IChainable Turn(Context ctx) {
            IChainable effect = ctx.Renderer.Empty();
            if (IsStunned()) {
                return effect;
            }

            // Activation happens at most once: only while Lifetime is -1, the tile is fogged, and
            // the hero is within Radius.
            if (Lifetime == -1 && Location.FogOfWar && ctx.PathFinder.IsWithinRadiusLinear(Location, ctx.Hero.Location, Radius)) {
                effect.Fork(new ActionOpenMap(0, Location).Apply(ctx));
                ctx.DialogueManager.TriggerEnemyActivate(Id, TypeId, ctx);
            }

            // Lifetime goes from -1 to 0 on the first counted turn. Movement needs Lifetime above
            // 0, and Attack returns early at 0, so the monster neither moves nor attacks on that
            // turn.
            if (!Location.FogOfWar || Lifetime != -1) {
                Lifetime++;
            }

            if (Lifetime > 0) {
                Tile target = ctx.Hero.Location;
                if (ctx.PathFinder.IsWithinRadiusLinear(Location, target, Aggressivity)) {
                    // Candidate tiles are filtered by IsValidMove. If the best spot is the current
                    // tile, no move is emitted.
                    Tile destination = ctx.PathFinder.FindNearestAttackSpot(Location, target, Radius, IsValidMove);
                    if (destination != Location) {
                        effect.Then(new MoveAction(this, destination).Apply(ctx));
                    }
                }
            }

            return effect;
        }

        private bool IsValidMove(Tile location) {
            if (location == null) {
                return false;
            }

            if (location.TerrainType == TerrainType.OutOfMap) {
                return false;
            }

            // Monsters, the hero and NPCs block a tile; towers, traps, potions and mission items
            // do not.
            if (location.MapObjects.Any(obj => obj.GetMapObjectType() == MapObjectType.Monster || 
                                               obj.GetMapObjectType() == MapObjectType.Hero || 
                                               obj.GetMapObjectType() == MapObjectType.Npc)) {
                return false;
            }

            return true;
        }

        public override MapObjectType GetMapObjectType() {
            return MapObjectType.Monster;
        }

        public override IChainable Attack(Context ctx) {
            if (IsStunned() || Lifetime == 0) {
                return ctx.Renderer.Empty();
            }
            _attackPoints += 100;
            // Example with AttackSpeed 1.5, so cost 150: the first call reaches 100 and does
            // nothing. The second reaches 200, attacks if the hero is reachable, and keeps 50.
            int attackSpeed = (int) Math.Round(AttackSpeed * 100);
            if (_attackPoints >= attackSpeed) {
                Tile target = ctx.Hero.Location;
                if (ctx.PathFinder.CanXRayAttack(Location.X, Location.Y, target.X, target.Y, Radius)) {
                    _attackPoints -= attackSpeed;
                    return new ActionOpenMap(0, Location).Apply(ctx).Then(new AttackAction(this, ctx.Hero).Apply(ctx));
                }
                _attackPoints -= 100; // ready but out of reach: the turn adds no points
            }

            return ctx.Renderer.Empty(); // Do nothing
        }
    }
}
