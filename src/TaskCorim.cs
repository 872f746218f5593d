/*
 * Holds one task entry's state and its UI widgets: id, picture, text, progress, reward icon,
 * reward count and finished flag. Each is exposed through a plain property without logic.
 */
using UnityEngine;

public class TaskCorim
{
	private int id;
	private UITexture taskPic;
	private UILabel taskStr;
	private UILabel taskProgress;
	private UITexture tokenType;
	private UILabel tokenCount;

	private bool _isFinished;

	public UITexture TaskPic { get => taskPic; set => taskPic = value; }
	public UILabel TaskStr { get => taskStr; set => taskStr = value; }
	public UILabel TaskProgress { get => taskProgress; set => taskProgress = value; }
	public UITexture TokenType { get => tokenType; set => tokenType = value; }
	public UILabel TokenCount { get => tokenCount; set => tokenCount = value; }
	public bool IsFinished { get => _isFinished; set => _isFinished = value; }
	public int Id { get => id; set => id = value; }
}
