//成就 (遊戲沒有定義成就)
public enum K_eAchievement
{
}
