namespace ZaltaRex.String {
    //文字顏色
    public enum EColor {
        White,
        Red,
        Yellow,
        Blue,
        Green,
        Gray,
        Black,
    }
}
