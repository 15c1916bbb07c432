/*
 * Test component: InitFB logs the provider in with empty credentials, then puts the fetched sprite
 * into the assigned image.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TestFacebook : MonoBehaviour
{
    public Image image;
    FacebookDataProvider provider = new FacebookDataProvider();

    // Use this for initialization
    public void Start()
    {
        provider.gameObject = this;
    }

    public void InitFB()
    {
        Action<Exception> onFail = e =>
				{
					Debug.Log("fail");
				};
        // GetData runs only after a successful login; either failure just logs "fail" and leaves
        // the image unchanged.
        provider.Login(string.Empty, string.Empty, () =>
        {
            provider.GetData(fd =>
            {
                image.sprite = fd.sprite;
            }, onFail);
        }, onFail);
    }
    void Update()
    {

    }
}
