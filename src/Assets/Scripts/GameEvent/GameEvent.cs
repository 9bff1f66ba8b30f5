/// <summary>
/// 消息定义
/// </summary>
public class GameEvent {


	
	public enum EventType
	{
		EventClickLevel = 10,						//点击了关卡
	}
	
	
	public delegate void GameEventDelegate( GameEvent gameEvent );
	/// <summary>
	/// eventCall is an instance event, so each GameEvent keeps its own subscriber list.
	/// </summary>
	public event GameEventDelegate eventCall;
	
}
