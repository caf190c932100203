/*
 * Names the kinds of avatar article: body features, clothing pieces and the ball.
 */
using UnityEngine;

public enum ArticleType {
    skin,
	hair,
    shirt,
    shorts,
	socks,
    shoes,
    ball,
	face,
	beard
}
