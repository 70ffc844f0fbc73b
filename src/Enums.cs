//shared enumerations
public class Enums {
	public enum Sounds { LevelSelectSound }
}
