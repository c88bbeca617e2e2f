-- One-time server setup for the CAR DAL (run as the server's root, e.g. `mysql < CAR.setup.sql`):
-- database car, user solrerex/solrerex reachable over TCP from this machine.
-- The user may also create and drop databases named car_* (the tests make one per run).
CREATE DATABASE IF NOT EXISTS car DEFAULT CHARSET utf8mb4;
CREATE USER IF NOT EXISTS 'solrerex'@'localhost' IDENTIFIED BY 'solrerex';
CREATE USER IF NOT EXISTS 'solrerex'@'127.0.0.1' IDENTIFIED BY 'solrerex';
CREATE USER IF NOT EXISTS 'solrerex'@'::1' IDENTIFIED BY 'solrerex';
GRANT ALL PRIVILEGES ON `car`.* TO 'solrerex'@'localhost', 'solrerex'@'127.0.0.1', 'solrerex'@'::1';
GRANT ALL PRIVILEGES ON `car\_%`.* TO 'solrerex'@'localhost', 'solrerex'@'127.0.0.1', 'solrerex'@'::1';
FLUSH PRIVILEGES;
