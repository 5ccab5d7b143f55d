public enum InputType
{
    PHONE,
    KeyBoard
}
