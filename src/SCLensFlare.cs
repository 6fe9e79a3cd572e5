/// <summary>
/// Runs the base particle setup, then sets the particle count to six; updates defer entirely to the
/// base.
/// </summary>
public class SCLensFlare : SCParticles
{
	private const int GLARE_COUNT = 6;

    protected override void Start()
    {
        base.Start();
        particleCount = GLARE_COUNT;
    }

	protected override void Update()
	{
		base.Update();
	}
}
