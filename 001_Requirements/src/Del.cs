// 네이티브 플러그인 응답 콜백 (카카오, T스토어)
public delegate void Del(string message);
