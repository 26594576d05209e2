// STAND-IN placeholder shader (GLSL 1.10), turned into Worlds/Shaders/Light.xnb by stubs/EffectCompiler.
// Shader 2, the light map (drawn additively): texture colour * vertex alpha. The distance map the
// game binds to texture slot 1 is not read. screensize and viewport (float2) are read: the light
// shows only while both sizes are at least half a pixel (always, in the game).
//! texture Texture 0
//! param screensize float2
//! param viewport float2
#ifdef GL_ES
precision mediump float;
precision mediump int;
#endif
uniform vec4 ps_uniforms_vec4[2];
uniform sampler2D ps_s0;
varying vec4 vFrontColor;
varying vec4 vTexCoord0;
void main()
{
	vec2 screensize = ps_uniforms_vec4[0].xy;
	vec2 viewport = ps_uniforms_vec4[1].xy;
	float live = step(0.5, min(min(screensize.x, screensize.y), min(viewport.x, viewport.y)));
	gl_FragColor = texture2D(ps_s0, vTexCoord0.xy) * vFrontColor.a * live;
}
