/*
 * Holds an article's type and ID as two public strings.
 */
using UnityEngine;

public class Articles
{
    public string _ArticleType ;
    public string _ArticleID ;
}
