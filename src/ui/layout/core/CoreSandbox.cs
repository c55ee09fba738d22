/*
 * Sets up one battle. It builds the engine from config, registers the mission's tutorial
 * scenarios, and wires skill states, renderer and footer together. It then installs the footer,
 * header and main pane, attaches the renderer before starting the engine, and starts the joystick
 * listener.
 */
using System.Linq;
using coregame.engine;
using coregame.engine.skill;
using coregame.renderer;
using library.tutorialItem.tutorialItem;
using tutor.runner;
using ui.managers;
using utils.SimpleJSON;

namespace ui.layout.core {
    public class CoreSandbox {
        public CoreSandbox(int attemptId, int missionId, JSONNode config) {
            var engine = new CoreEngine(config);
            
            Scenarios.RegisterMissionTutorials(missionId, engine.AddScenario);

            var skillStates = engine.Skills.Select(s => new SkillState(s)).ToList();
            var uiRenderer  = new UiRenderer(attemptId, missionId);
            var footer = new CoreFooter(skillStates, uiRenderer.UseSkillClick);

            MFooter.CoregameFooter(footer, engine);
            MHeader.Coregame(engine.MissionGoals);
            MMain.Coregame(uiRenderer.Pane);
            
            engine.SetRenderer(uiRenderer);
            engine.Start();
            
            TestJostick.Start();
        }
    }
}
