/// <summary>
/// Character that runs the base preparation first, then prepares its own attacker with itself as
/// the owner.
/// </summary>
public class Zombie : Character
{
    [UnityEngine.SerializeField]
    private CharacterAttacker attacker;

    public CharacterAttacker Attacker { get => attacker; }

    public override void PrepareCharacter()
    {
        base.PrepareCharacter();
        attacker.PrepareAttacker(this);
    }
}
