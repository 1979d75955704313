/*
 * Chooses a compressed texture format for the running device and builds solid-colour textures.
 * Each property builds a table of preferred formats per platform, in order. DoTextureFormatCalc
 * finds the entry for Application.platform and asks it for the first format the GPU supports. If
 * none is supported it uses the entry's own fallback, and on platforms with no entry it uses the
 * caller's default.
 */
using System.Linq;
using UnityEngine;

public static class TextureUtility {
    private class PlatformItem {
        private RuntimePlatform platform;
        private TextureFormat[] textureFormats;
        private TextureFormat fallbackTextureFormat;

        public PlatformItem(RuntimePlatform platform, TextureFormat[] textureFormats, TextureFormat fallbackTextureFormat) {
            this.platform = platform;
            this.textureFormats = textureFormats;
            this.fallbackTextureFormat = fallbackTextureFormat;
        }

        public bool IsCurrentPlatform { get { return Application.platform == platform; } }

        public TextureFormat BestTextureFormat {
            get {
                // Order matters because the first supported format wins: an Android device without
                // ETC2_RGBA8 but with DXT5 gets DXT5.
                foreach (var f in textureFormats) {
                    if (SystemInfo.SupportsTextureFormat(f)) {
                        return f;
                    }
                }

                return fallbackTextureFormat;
            }
        }
    }

    public static TextureFormat BestCompressedAlphaTextureFormat {
        get {
            // The table is rebuilt on every read; nothing is stored between calls.
            var platforms = new PlatformItem[] {
                new PlatformItem(RuntimePlatform.Android,    new TextureFormat[] { TextureFormat.ETC2_RGBA8, TextureFormat.DXT5, TextureFormat.PVRTC_RGBA4, TextureFormat.ATC_RGBA8 }, TextureFormat.ARGB32),
                new PlatformItem(RuntimePlatform.IPhonePlayer, new TextureFormat[] { TextureFormat.PVRTC_RGBA4 }, TextureFormat.ARGB32)
            };

            return DoTextureFormatCalc(platforms, TextureFormat.ARGB32);
        }
    }

    public static TextureFormat BestCompressedTextureFormat {
        get {
            var platforms = new PlatformItem[] {
                new PlatformItem(RuntimePlatform.Android,    new TextureFormat[] { TextureFormat.ETC_RGB4, TextureFormat.DXT5, TextureFormat.PVRTC_RGB4, TextureFormat.ATC_RGB4 }, TextureFormat.RGB24),
                new PlatformItem(RuntimePlatform.IPhonePlayer, new TextureFormat[] { TextureFormat.PVRTC_RGB4}, TextureFormat.RGB24)
            };

            return DoTextureFormatCalc(platforms, TextureFormat.RGB24);
        }
    }

    private static TextureFormat DoTextureFormatCalc(PlatformItem[] platforms, TextureFormat defaultTextureFormat) {
        // On a platform with no entry, such as a desktop player, current is null and the default
        // is returned with no support check.
        var current = platforms.FirstOrDefault(p => p.IsCurrentPlatform);

        return current != null ? current.BestTextureFormat : defaultTextureFormat;
    }

    public static Texture2D CreateTexture(int width, int height, Color color) {
        var colors = new Color[width * height];

        // Every pixel gets the same colour; a 4 by 2 texture fills 8 entries.
        for (int i = 0; i < colors.Length; i++) {
            colors[i] = color;
        }

        Texture2D texture = new Texture2D(width, height);
        texture.SetPixels(colors);
        // Apply uploads the pixel changes so that they show when the texture is rendered.
        texture.Apply();
        return texture;
    }
}
