// Stand-in for NGUI's NGUIMath (not the library): the angle helper the game uses.
public static class NGUIMath {
	public static float WrapAngle (float angle) {
		while (angle > 180f) angle -= 360f;
		while (angle < -180f) angle += 360f;
		return angle;
	}
}
