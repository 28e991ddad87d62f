/*
 * Runs a looping day cycle only while the game state is Game. The timer starts at half of
 * dayLength and wraps at its end. Its fraction of the day drives light intensity, ambient
 * intensity and a grey skybox tint through the curves.
 */
using UnityEngine;

public class level :MonoBehaviour 
{
    public float dayTimer;
    public Light light;
    public AnimationCurve lightCurve;
    public AnimationCurve ambientCurve;
    public AnimationCurve skyRedCurve;

    public float dayLength = 300f;
    private void Start()
    {
        Game.Instance.state = Game.GameState.Game;
        dayTimer = dayLength * 0.5f;
    }

    private void FixedUpdate()
    {
        if (Game.Instance.state != Game.GameState.Game) return;
        
        dayTimer += Time.fixedDeltaTime;
        if (dayTimer > dayLength)
        {
            dayTimer -= dayLength;
        }


        // For example, 225 s into a 300 s day evaluates the curves at 0.75.
        float value = dayTimer/dayLength;

        light.intensity = lightCurve.Evaluate(value);

        RenderSettings.ambientIntensity = ambientCurve.Evaluate(value);

        Color c = new Color(skyRedCurve.Evaluate(value),skyRedCurve.Evaluate(value),skyRedCurve.Evaluate(value));

        RenderSettings.skybox.SetColor("_Tint", c);
    }
}
