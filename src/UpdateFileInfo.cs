class UpdateFileInfo{
	public string FileName;					//文件路径（AB路径，相对"Res/"）
	public string MD5;						//MD5标记（Res/....不带md5部分）
	/// <summary>
	/// Being an int, this holds at most 2,147,483,647.
	/// </summary>
	public int FileSize;					//文件大小
}
