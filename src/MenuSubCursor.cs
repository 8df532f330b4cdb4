using UnityEngine;

public class MenuSubCursor : MenuBase
{
	public void SetOpen( string _sprName, int _locY, bool _isActive, float _delay ) { }
	public void SetMove( string _sprName, int _locFrom, int _locTo, bool _isActive ) { }
}
